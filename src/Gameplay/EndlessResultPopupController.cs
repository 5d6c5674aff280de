/*
 * Shows the endless-mode result popup. Init ends the game, fills in gems, waves and kills, adds
 * the collected diamonds to the saved total, and posts the wave count to the platform leaderboard.
 * Opening is delayed by delayTimeToOpen while the blur and camera move play. Open then freezes
 * game time and builds a DOTween sequence on unscaled time that unfolds the popup and drops the
 * stars in one by one. starIndex, advanced by each star's completion callback, keeps impact
 * effects and sounds in step with the stars. Close and Restart reset the star positions and hide
 * the popup.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Gameplay;
using Middle;
using GALDETRO.Core;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;
namespace Gameplay
{
    public class EndlessResultPopupController : GameplayPopupController
    {
        public event Action OnSavedStars;

        [SerializeField]
        private GameObject victoryEffect;

        [SerializeField]
        private Text waveSurvivedText;
        [SerializeField]
        private Text enemiesDefeatedText;
        [SerializeField]
        private Text gemEarnText;

        /// <summary>
        /// Star objects in display order. There must be at least as many entries as the star count,
        /// which can reach 5.
        /// </summary>
        [SerializeField]
        private List<GameObject> lstStar;
        /// <summary>
        /// Impact effects matched to stars by index, so this list must also hold at least
        /// numberStar entries.
        /// </summary>
        [SerializeField]
        private List<ParticleSystem> listStarImpactEffect = new List<ParticleSystem>();
        private  Sequence sq;

        /// <summary>
        /// Each star's resting local position, captured in Awake before the stars are moved away.
        /// </summary>
        private List<Vector3> listStartPosStars = new List<Vector3>();
        [SerializeField]
        private EndlessResultAnalytics endlessResultAnalytics;
        /// <summary>
        /// Index of the next star to land. OpenWithEffect resets it to 0, and each StarEfectImpact
        /// call advances it.
        /// </summary>
        private int starIndex;
        private int numberStar = 4;
        private float delayTimeToOpen = 4;

        /// <summary>
        /// Records every star's layout position first, then parks the star far off at z = -1000
        /// until the open animation brings it back.
        /// </summary>
        private void Awake()
        {
            for (int i = 0; i < lstStar.Count; i++)
            {
                listStartPosStars.Add(lstStar[i].transform.localPosition);
                lstStar[i].transform.position = new Vector3(0, 0, -1000);
            }
        }

        /// <summary>
        /// Stops any running star tweens so a half-finished animation cannot fight the reset, then
        /// parks the stars 10 units in front of the popup on z.
        /// </summary>
        private void InitStarPosition()
        {
            foreach (var star in lstStar)
            {
                star.transform.DOKill();
                star.transform.position = new Vector3(0, 0,transform.position.z-10);
            }
        }

        /// <summary>
        /// Calls run in this order: the game is ended and the popup reset, opening is scheduled,
        /// and music and other popups are closed. Diamonds are then banked, the results are filled
        /// in, and analytics and the leaderboard are sent.
        /// </summary>
        public void Init()
        {
            
            SingletonMonoBehaviour<GameplayManager>.Instance.EndGame();
            Reset();
            InvokeOpen();
            StopBackgroundMusic();
            CloseAnyPopup();
            // Adds this battle's collected diamonds to the saved total, so calling Init twice
            // would add them twice.
            Middle.Config.Instance.NumberDiamond += GameData.Instance.ColectedDiamonds;
            Victory();
            SendEndlessAnalytics();
            UpdateScoreToLeaderboard();
        }

        private void CloseAnyPopup()
        {
            if (SingletonMonoBehaviour<CanvasController>.Instance.upgradeTowerPopupController.isOpen)
            {
                SingletonMonoBehaviour<CanvasController>.Instance.upgradeTowerPopupController.ClosePopup();
            }
            if (SingletonMonoBehaviour<CanvasController>.Instance.groupChooseController.isIn)
                SingletonMonoBehaviour<CanvasController>.Instance.groupChooseController.Hide();
        }

        private void StopBackgroundMusic()
        {
            SingletonMonoBehaviour<GameplayBackgroundMusic>.Instance.StopBackgroundMusic();
        }

        /// <summary>
        /// The blur gets half the delay (2 for the default of 4), and the camera move to (0, 0,
        /// -10) also takes 2. Open and the full delay are handed to CustomInvoke.
        /// </summary>
        private void InvokeOpen()
        {
            SingletonMonoBehaviour<CanvasController>.Instance.ShowBlurTop(delayTimeToOpen / 2);
            SingletonMonoBehaviour<CameraController>.Instance.MoveToPosition(new Vector3(0, 0, -10), 0.5f * delayTimeToOpen);
            CustomInvoke(Open, delayTimeToOpen);
        }

        public override void Open()
        {
            base.Open();
            // Freezing time stops the battle behind the popup. This is why the open sequence and
            // the shake use SetUpdate(true), which makes them run on unscaled time.
            Time.timeScale = 0;
            OpenWithEffect();
            SingletonMonoBehaviour<GameplayManager>.Instance.PauseAudioListener();
        }

        /// <summary>
        /// Close resets the star positions and the open flag, removes the blur, deactivates the
        /// popup and unpauses the audio listener paused in Open.
        /// </summary>
        public override void Close()
        {
            base.Close();
            Reset();
            SingletonMonoBehaviour<CanvasController>.Instance.HideBlurTop();
            gameObject.SetActive(false);
            SingletonMonoBehaviour<GameplayManager>.Instance.UnPauseAudioListener();
        }

        /// <summary>
        /// The victory sound is handed to CustomInvoke with the same delay as Open.
        /// </summary>
        private void Victory()
        {
            victoryEffect.SetActive(true);
            DisplayResult();
            CustomInvoke(PlaySoundVictory, delayTimeToOpen);
        }

        private void PlaySoundVictory()
        {
            SingletonMonoBehaviour<UISoundManager>.Instance.PlayVictory();
        }

        /// <summary>
        /// Centres the popup on the canvas in x and y at z = -10, parks the stars and clears
        /// isOpenComplete.
        /// </summary>
        private void Reset()
        {
            transform.position = new Vector3(SingletonMonoBehaviour<CanvasController>.Instance.gameObject.transform.position.x,
                SingletonMonoBehaviour<CanvasController>.Instance.gameObject.transform.position.y, -10);
            InitStarPosition();
            isOpenComplete = false;
        }

        /// <summary>
        /// Uses waves passed against the total wave count, then raises OnSavedStars so listeners
        /// see the new numberStar.
        /// </summary>
        private void CalculatorStarCount()
        {
            numberStar = SingletonMonoBehaviour<EndlessModeManager>.Instance.endlessResultCalculator.GetStarCount(GameData.Instance.TotalWavesPassed, 
                GameData.Instance.TotalWave);
            if (OnSavedStars != null)
                OnSavedStars.Invoke();
        }

        /// <summary>
        /// The ContextMenu entry lets the open animation be run from the component's inspector
        /// menu.
        /// </summary>
        [ContextMenu("OpenWithEffect")]
        private void OpenWithEffect()
        {
            UnityEngine.Camera.main.transform.position = new Vector3(0, 0, -10);
            transform.localScale = new Vector3(1, 0, 1);
            transform.localPosition = Vector3.zero;
            gameObject.SetActive(true);
            // The sequence runs on unscaled time because timeScale is 0 while the popup is open.
            sq = DOTween.Sequence().SetUpdate(true);
            sq.AppendInterval(0.2f);
            sq.Append(transform.DOScaleY(1, 0.1f));
            // The star count must be known before the loop below, because the loop decides how
            // many star tweens are added to the sequence.
            CalculatorStarCount();
            sq.AppendInterval(1.5f);
            starIndex = 0;
            for (int i = 0; i < numberStar; i++)
            {
                lstStar[i].transform.DOKill();
                // Each star moves from its parked spot to its saved x and y at z = 0 in 0.25 s.
                // Its OnComplete triggers the impact for the star at starIndex, which matches i
                // because the tweens run one after another.
                sq.Append(lstStar[i].gameObject.transform.DOLocalMove(new Vector3(listStartPosStars[i].x, listStartPosStars[i].y, 0),
                0.25f).SetEase(Ease.InQuad).OnComplete(StarEfectImpact));
                sq.AppendInterval(0.2f);
            }

            sq.AppendInterval(0.5f);
            sq.OnComplete((OnEffectOpenPopupComplete));
        }

        private void PlayStarSound()
        {
            if (Config.Instance.Sound)
            {
                SingletonMonoBehaviour<CanvasController>.Instance.PlaySoundStar(starIndex);
            }
        }

        /// <summary>
        /// Brings the current star's particle effect to z = 0, and restarts it with Stop then Play
        /// so it plays from the start. It then shakes the popup, plays that star's sound and moves
        /// on to the next index.
        /// </summary>
        private void StarEfectImpact()
        {
            listStarImpactEffect[starIndex].transform.position = new Vector3(listStarImpactEffect[starIndex].transform.position.x, listStarImpactEffect[starIndex].transform.position.y, 0);
            listStarImpactEffect[starIndex].Stop();
            listStarImpactEffect[starIndex].Play();
            Shake();
            PlayStarSound();
            starIndex++;
        }

        private void OnEffectOpenPopupComplete()
        {
            OnOpenComplete();
        }

        private void OnOpenComplete()
        {
            isOpenComplete = true;
        }

        /// <summary>
        /// Fills the three result texts: diamonds collected, waves passed and enemies killed in the
        /// battle.
        /// </summary>
        private void DisplayResult()
        {
            gemEarnText.text = GameData.Instance.ColectedDiamonds.ToString();
            waveSurvivedText.text = SingletonMonoBehaviour<EndlessModeManager>.Instance.endlessResultCalculator.GetSurvivedWave().ToString();
            enemiesDefeatedText.text = SingletonMonoBehaviour<EndlessModeManager>.Instance.endlessResultCalculator.GetEnemiesKilledCount().ToString();
        }

        private void Shake()
        {
            // Shake strength is 3 on x and y and 1 on z, with vibrato 10 and randomness 90; the
            // final true makes it run on unscaled time.
            transform.DOShakePosition(0.3f, new Vector3(3, 3, 1), 10, 90, false, true).SetUpdate(true);
        }

        /// <summary>
        /// The popup is closed before the game data is reset and the scene reloaded.
        /// </summary>
        public void Restart()
        {
            Close();
            SingletonMonoBehaviour<UISoundManager>.Instance.PlayClick();
            GameData.Instance.ResetGameData();
            GameApplication.Instance.ReloadCurrentScene();
            SingletonMonoBehaviour<GameplayBackgroundMusic>.Instance.PlayMusicBackground();
        }

        /// <summary>
        /// Resets the battle data and writes default data back before loading the world map scene.
        /// </summary>
        public void GoBackMainMenu()
        {
            SingletonMonoBehaviour<UISoundManager>.Instance.PlayClick();
            GameData.Instance.ResetGameData();
            Data.ReadWriteData.Instance.WriteDefaultDataBackToWMap();
            SingletonMonoBehaviour<GameplayManager>.Instance.LoadScene("worldmap");
        }

        private void SendEndlessAnalytics()
        {
            endlessResultAnalytics.Init();
        }

        /// <summary>
        /// The score is the number of waves passed, posted to the leaderboard ID chosen for the
        /// current battle level.
        /// </summary>
        private void UpdateScoreToLeaderboard()
        {
            string leaderboardID = GameData.Instance.GetLeaderboardID(GameData.Instance.BattleLevel);
            int score = GameData.Instance.TotalWavesPassed;
            GALDETRO.Core.PlatformSpecific.PlatformSpecificServicesProvider.Services
                .LeaderBoard.UpdateScore(leaderboardID, score);
            UnityEngine.Debug.Log("Update leaderboard score: " + leaderboardID + " " + score);
        }
    }

}

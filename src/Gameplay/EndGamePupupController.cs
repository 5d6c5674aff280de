/*
 * Runs the end-of-battle popup. Init records victory or defeat, ends the battle, blurs the screen,
 * moves the camera and schedules Open four seconds later. Open freezes scaled time and builds one
 * DOTween sequence on unscaled time. The sequence drops the popup in, saves and animates the
 * earned stars, then reveals the buttons. When it ends, the buttons are enabled, and on victory
 * the collected diamonds are shown and added to the saved total.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
namespace Gameplay
{
    public class EndGamePupupController : GameplayPopupController
    {

        [SerializeField]
        private Sprite victorySprite, defeatSprite;

        [SerializeField]
        private Image bg;

        [SerializeField]
        private GameObject victoryEffect, defeatEffect;

        [SerializeField]
        private ButtonController restartButton, continueButton;

        [SerializeField]
        private ButtonController facebookButton;

        [SerializeField]
        private GameObject facebookButtonOutline;

        [SerializeField]
        private Text diamondText;

        /// <summary>
        /// Stars in display order; numberStar must not exceed their count.
        /// </summary>
        [SerializeField]
        private List<GameObject> lstStar;

        public event Action OnSavedStars;

        private BattleStatus battleStatus;
        private Sequence sq;
        private RectTransform BgRectTransform;
        
        /// <summary>
        /// Counts the stars that have landed, and picks the impact effect and sound for the current
        /// star.
        /// </summary>
        private int starIndex = 0;
        /// <summary>
        /// Replaced by CalculatorStarCount before any star is animated.
        /// </summary>
        private int numberStar = 4;
        /// <summary>
        /// Seconds from Init to Open; the victory or defeat sound is scheduled with the same delay.
        /// </summary>
        private float delayTimeToOpen = 4f;

        private List<Vector3> listStartPosStars = new List<Vector3>();

        /// <summary>
        /// One impact effect per star, indexed like lstStar.
        /// </summary>
        [SerializeField]
        private List<ParticleSystem> listStarImpactEffect = new List<ParticleSystem>();

        private void Awake()
        {
            for (int i = 0; i < lstStar.Count; i++)
            {
                // The designed local position is saved first, because that is where the star lands
                // later.
                listStartPosStars.Add(lstStar[i].transform.localPosition);
                // The star is then parked at world z -1000 until the popup is reset.
                lstStar[i].transform.position = new Vector3(0, 0, -1000);
            }
        }

        private void InitStarPosition()
        {
            foreach (GameObject star in lstStar)
            {
                // Killing tweens first stops a leftover drop from moving the star after it is
                // reset.
                star.transform.DOKill();
                // Each star waits at the popup's z minus 10 and starts its drop from there.
                star.transform.position = new Vector3(0, 0, transform.position.z - 10);
            }
        }

        public void Init(BattleStatus battleStatus)
        {
            BattleStatus = battleStatus;

            SingletonMonoBehaviour<GameplayManager>.Instance.EndGame();

            Reset();
            InvokeOpen();
            StopBackgroundMusic();
            CloseAnyPopup();

            // A status other than Victory or Defeat leaves the previous visuals in place.
            switch (battleStatus)
            {
                case BattleStatus.Victory:
                    Victory();
                    break;
                case BattleStatus.Defeat:
                    Defeat();
                    break;
            }
        }

        private void CloseAnyPopup()
        {
            if (SingletonMonoBehaviour<CanvasController>.Instance.upgradeTowerPopupController.isOpen)
                SingletonMonoBehaviour<CanvasController>.Instance.upgradeTowerPopupController.ClosePopup();

            if (SingletonMonoBehaviour<CanvasController>.Instance.groupChooseController.isIn)
                SingletonMonoBehaviour<CanvasController>.Instance.groupChooseController.Hide();
        }

        private void StopBackgroundMusic()
        {
            SingletonMonoBehaviour<GameplayBackgroundMusic>.Instance.StopBackgroundMusic();
        }

        private void InvokeOpen()
        {
            // The blur and the camera move both take half the opening delay, 2 seconds.
            SingletonMonoBehaviour<CanvasController>.Instance.ShowBlurTop(delayTimeToOpen / 2);

            SingletonMonoBehaviour<CameraController>.Instance.MoveToPosition(new Vector3(0, 0, -10), 0.5f * delayTimeToOpen);

            CustomInvoke(Open, delayTimeToOpen);
        }

        public override void Open()
        {
            base.Open();

            // Scaled time stops here, which is why the open sequence and the shake run on unscaled
            // time.
            Time.timeScale = 0;
            OpenWithEffect();

            SingletonMonoBehaviour<GameplayManager>.Instance.PauseAudioListener();
        }

        public override void Close()
        {
            base.Close();
            Reset();

            SingletonMonoBehaviour<CanvasController>.Instance.HideBlurTop();
            gameObject.SetActive(false);

          
            SingletonMonoBehaviour<GameplayManager>.Instance.UnPauseAudioListener();
        }

        private void Victory()
        {
            bg.sprite = victorySprite;
            victoryEffect.SetActive(true);
            defeatEffect.SetActive(false);
            facebookButtonOutline.SetActive(true);

            // Plays together with Open, since both use delayTimeToOpen.
            CustomInvoke(PlaySoundVictory, delayTimeToOpen);

            // Hidden until OnOpenComplete shows the amount.
            diamondText.gameObject.SetActive(false);

            Middle.UserData.Instance.IsHighLightNextLevel = true;
        }

        private void Defeat()
        {
            diamondText.gameObject.SetActive(false);

            bg.sprite = defeatSprite;
            victoryEffect.SetActive(false);
            defeatEffect.SetActive(true);
            facebookButtonOutline.SetActive(false);

            CustomInvoke(PlaySoundDefeat, delayTimeToOpen);

            Middle.UserData.Instance.IsHighLightNextLevel = false;
        }

        private void PlaySoundVictory()
        {
            SingletonMonoBehaviour<UISoundManager>.Instance.PlayVictory();
        }

        private void PlaySoundDefeat()
        {
            SingletonMonoBehaviour<UISoundManager>.Instance.PlayDefeat();
        }

        private void Reset()
        {
            transform.position = new Vector3(SingletonMonoBehaviour<CanvasController>.Instance.gameObject.transform.position.x, SingletonMonoBehaviour<CanvasController>.Instance.gameObject.transform.position.y, -10);

            InitStarPosition();
            
            isOpenComplete = false;
        }

        private void CalculatorStarCount()
        {
            // Health is passed as a percentage, so 15 of 20 remaining gives 75. GetStar turns
            // level and percentage into a star count, which is saved for the map before
            // OnSavedStars is raised. This runs on defeat as well.
            numberStar = Parameter.StarParameter.Instance.GetStar((int)GameData.Instance.BattleLevel, 100 * GameData.Instance.CurrentHealth / GameData.Instance.TotalHealth);
            Middle.UserData.Instance.SetMapStatus(GameData.Instance.MapID, numberStar);

            if (OnSavedStars != null)
                OnSavedStars();
        }

        [ContextMenu("OpenWithEffect")]
        private void OpenWithEffect()
        {
            Camera.main.transform.position = new Vector3(0, 0, -10);

            transform.localScale = new Vector3(1, 0, 1);
            transform.localPosition = Vector3.zero;

            gameObject.SetActive(true);
            
            facebookButton.transform.localScale = Vector3.zero;
            continueButton.transform.localScale = Vector3.zero;
            restartButton.transform.localScale = Vector3.zero;

            sq = DOTween.Sequence();
            // Unscaled update lets the sequence play while Time.timeScale is 0.
            sq.SetUpdate(true);

            sq.AppendInterval(0.2f);

            sq.Append(transform.DOScaleY(1f, 0.1f));

            // Called while the sequence is being built, so the stars are saved at once, not when
            // playback reaches this point.
            CalculatorStarCount();
            sq.AppendInterval(1.5f);
            
            starIndex = 0;
            // Timeline for 3 stars: 0.2 + 0.1 + 1.5 = 1.8 s, then 3 × (0.25 + 0.2) = 1.35 s, then
            // 0.5 s and 0.2 s for the buttons, ending at 3.85 s.
            for (int i = 0; i < numberStar; i++)
            {
                lstStar[i].transform.DOKill();
                // Each star moves to its saved x and y at z 0. Its OnComplete runs
                // StarEfectImpact, which advances starIndex.
                sq.Append(lstStar[i].gameObject.transform.DOLocalMove(new Vector3(listStartPosStars[i].x, listStartPosStars[i].y, 0), 0.25f).SetEase(Ease.InQuad).OnComplete(StarEfectImpact));
                sq.AppendInterval(0.2f);
            }

            sq.AppendInterval(0.5f);

            float timeAnimatedButtons = 0.2f;
            sq.Append(facebookButton.transform.DOScale(Vector3.one, timeAnimatedButtons).SetEase(Ease.InCirc));
            sq.Join(restartButton.transform.DOScale(Vector3.one, timeAnimatedButtons).SetEase(Ease.InCirc));
            sq.Join(continueButton.transform.DOScale(Vector3.one, timeAnimatedButtons).SetEase(Ease.InCirc));

            sq.OnComplete(OnEffectOpenPopupComplete);
        }

        public BattleStatus BattleStatus
        {
            get { return battleStatus; }
            private set { battleStatus = value; }
        }

  
        private void PlayStarSound()
        {
            if (Middle.Config.Instance.Sound)
            {
                SingletonMonoBehaviour<CanvasController>.Instance.PlaySoundStar(starIndex);
            }
        }

        private void StarEfectImpact()
        {
            listStarImpactEffect[starIndex].transform.position = new Vector3(listStarImpactEffect[starIndex].transform.position.x, listStarImpactEffect[starIndex].transform.position.y, 0);
            // Stop then Play starts the impact effect over even if it is still running.
            listStarImpactEffect[starIndex].Stop();
            listStarImpactEffect[starIndex].Play();

            Shake();
            PlayStarSound();

            // Incremented last, so the effect and the sound both use this star's index.
            starIndex++;
        }

        private void OnEffectOpenPopupComplete()
        {
            // The Button components on restart and continue are enabled once the whole sequence
            // has finished.
            restartButton.GetComponent<Button>().enabled = true;
            continueButton.GetComponent<Button>().enabled = true;
            OnOpenComplete();
        }
        
        private void OnOpenComplete()
        {
            isOpenComplete = true;

            if (BattleStatus == BattleStatus.Victory)
            {
                diamondText.gameObject.SetActive(true);
                // On victory, the collected diamonds are added to the stored total each time the
                // open completes.
                diamondText.text = "You have earned " + Convert.ToString(GameData.Instance.ColectedDiamonds);

                Middle.Config.Instance.NumberDiamond += GameData.Instance.ColectedDiamonds;
            }
        }

        public void BackToWorldMap()
        {
            // Goes through the continue button's own click handling, the same as tapping it.
            continueButton.OnClick();
        }
        private void Shake()
        {
            // A 0.3 s shake of up to 3 units in x and y and 1 in z, with 10 vibrations, randomness
            // 90, no snapping, fading out, on unscaled time.
            transform.DOShakePosition(0.3f, new Vector3(3f, 3f, 1f), 10, 90, false, true).SetUpdate(true);
        }
    }
}

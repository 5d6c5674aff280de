/*
 * A UI start-wave button with a countdown that slides in when Show is called and slides off to the
 * left when hidden. When the countdown reaches zero, Update starts the wave itself. A click starts
 * the wave at once, hides all tutorials and, if more than one second was shown, grants early-call
 * money with a floating, fading label. Reload snaps the button back to its start position and
 * restores its placeholder text, fill and icon color.
 */
using MyCustom;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Gameplay;

namespace Gameplay
{
    public class StartWaveButton : CustomMonoBehaviour
    {
        public GameObject icon;
        public Text timeTxt;
        [SerializeField]
        private Text freeTimeText;

        float delayTime;
        float countTime;
        bool isCounting;

        Image image;

        Vector3 startLocalPos;
		Vector3 freeTimeStartPos;

        int freeTime;
        int bonusMoney;

        void Start()
        {
            image = GetComponent<Image>();
            startLocalPos = transform.localPosition;
            BattleLevel level = GameData.Instance.BattleLevel;
            // The icon sprite is chosen by using the battle level enum value as an index into the
            // canvas's mission level icons.
            icon.GetComponent<Image>().sprite = SingletonMonoBehaviour<CanvasController>.Instance.missionLevelIcon[(int)level];

			freeTimeStartPos = freeTimeText.transform.position;
        }

        void Update()
        {
            if (isCounting)
            {
                countTime -= Time.deltaTime;
                // Running out starts the wave, and Hide then stops further counting.
                if (countTime < 0)
                {
                    countTime = 0;
                    isCounting = false;
                    SingletonMonoBehaviour<GameplayManager>.Instance.StartWave();
                    LineManager.Current.StopShadowRoad();
                    Hide();
                }
                UpdateFill(countTime);
            }
        }

        public void OnClickStartWave()
        {
            SingletonMonoBehaviour<GameplayManager>.Instance.StartWave();
            SingletonMonoBehaviour<WeaponChooseController>.Instance.CancelSelect();
            LineManager.Current.StopShadowRoad();
            Hide();
            SingletonMonoBehaviour<TutorialManager>.Instance.HideAll();
            SingletonMonoBehaviour<UISoundManager>.Instance.PlayClick();
            GameData.Instance.isGameStarted = true;
            // freeTime keeps the last displayed seconds after Hide. A bonus therefore needs at
            // least one full second left, and after Reload it is 0, so there is none.
            if (freeTime > 1)
            {
                BonusMoney();
            }
            GameData.Instance.isTouchButton = true;
        }

        public void OnMouseDown()
        {
            GameData.Instance.isTouchButton = true;
            SingletonMonoBehaviour<WeaponChooseController>.Instance.CancelSelect();
        }

        void UpdateFill(float amount)
        {
            // Shows the whole seconds left plus one: 4.7 s shows 5, and 0.2 s shows 1.
            freeTime = ((int)amount) + 1;
            timeTxt.text = string.Empty + freeTime;
        }

        public void Show(bool haveFlyEnemy, float delayTime)
        {
            LineManager.Current.StartShadowRoad(haveFlyEnemy);
            MoveIn();
            this.delayTime = delayTime;
            countTime = delayTime;
            isCounting = true;
            GetComponent<Button>().enabled = true;
        }

        public void Hide()
        {
            MoveOut();
            countTime = 0;
            isCounting = false;
            GetComponent<Button>().enabled = false;
        }

        public void Reload()
        {
            isCounting = false;
            ResetPosition();
            timeTxt.text = "---";
            GetComponent<Button>().enabled = true;
            icon.GetComponent<Image>().color = new Color(1, 1, 1, 1);
            image.fillAmount = 1;
            freeTime = 0;
        }

        void MoveOut()
        {
            // Slides to local x of -150 over half a second; the Button is disabled at the same
            // time in Hide.
            transform.DOLocalMoveX(-150, 0.5f);
        }

        void MoveIn()
        {
            transform.DOLocalMove(startLocalPos, 0.5f);
        }

        void ResetPosition()
        {
            transform.DOKill();
            // Kills running tweens first so that a pending MoveIn or MoveOut cannot override the
            // snapped position.
            transform.localPosition = startLocalPos;
        }

		void BonusMoney()
		{
            // Base money is EarlyCallMoney per second left, plus the EarlyCall upgrade percentage
            // truncated to an int. For example, 10 per second with 3 seconds left and a 20 percent
            // buff gives 30 + 6 = 36.
            bonusMoney = Middle.Config.Instance.EarlyCallMoney * freeTime;
            bonusMoney += (int)(bonusMoney * Parameter.GlobalBuff.Instance.GetValue(Parameter.GlobalUpgradeItem.EarlyCall) / 100f);
            freeTimeText.text = "+$" + bonusMoney;
			freeTimeText.gameObject.SetActive (true);
			// Each Join starts alongside the money callback at time zero. The label grows 1.5
			// times in 0.3 s and rises to local y 200 over 2 s, which sets the sequence length.
			// Its fade to zero runs from 1 s to 2 s.
			Sequence s = DOTween.Sequence ();
			s.AppendCallback (AddMoney);
			s.Join (freeTimeText.transform.DOScale (freeTimeText.transform.localScale*1.5f, 0.3f));
			s.Join (freeTimeText.transform.DOLocalMoveY(200, 2f));
			s.Join (freeTimeText.DOFade (0, 1f).SetDelay (1f));
			s.OnComplete(OnBonusMoneyComplete);
		}

		void OnBonusMoneyComplete()
		{
			freeTimeText.DOKill ();
			freeTimeText.gameObject.SetActive (false);
			freeTimeText.transform.localScale = Vector3.one;
			// Resets the label's scale, visibility and alpha for the next bonus; the position is
			// shifted down by 2 world units rather than restored.
			freeTimeText.transform.position = new Vector3 (freeTimeText.transform.position.x, freeTimeText.transform.position.y - 2f, freeTimeText.transform.position.z);
			freeTimeText.color = new Color (freeTimeText.color.r, freeTimeText.color.g, freeTimeText.color.b, 1f);
		}

        void AddMoney()
        {
            SingletonMonoBehaviour<CanvasController>.Instance.money.AddMoney(bonusMoney);
        }
    }
}

/*
 * Runs the countdown before each wave for every InMapStartWaveButton found among its children.
 * Show starts the timer, Update counts it down and writes the whole seconds left to each button,
 * and Hide or Reload stops it. When a button is clicked, OnClickStartWave starts the wave and
 * hides the buttons. If the click came while more than one second was shown, it grants early-call
 * money scaled by the seconds left and raises OnEarlyCall. On the first normal-difficulty map with
 * no stars yet, clicks are locked until the first placed tower is upgraded.
 */
using UnityEngine;

namespace Gameplay
{
    public class InMapStartWaveButtonsManager : MonoBehaviour
    {
        /// <summary>
        /// Receives the seconds elapsed since the countdown began and the full countdown length.
        /// </summary>
        public delegate void EarlyCallHandler(float secondFromAppear, float totalSecond);
        public event EarlyCallHandler OnEarlyCall;

        [SerializeField]
        private GameObject tutorialObject;

        [SerializeField]
        private string undeterminedTimeText = "---";

        [SerializeField]
        private TextMesh textBonusMoney;

        [SerializeField]
        private GameObject bonusMoneyObject;

        public System.Collections.Generic.IEnumerable<InMapStartWaveButton> Buttons
        {
            get
            {
                return buttons;
            }
        }
        private System.Collections.Generic.List<InMapStartWaveButton> buttons = new System.Collections.Generic.List<InMapStartWaveButton>();
        /// <summary>
        /// While true, OnClickStartWave returns at once. It is set only in Start's first-map case
        /// and cleared by TowerModel_OnUpgrade.
        /// </summary>
        private bool buttonsLocked = false;
        private Sprite currentLevelIcon;

        /// <summary>
        /// delayTime is the full countdown given to Show; countTime is the remaining time and
        /// counts down from it.
        /// </summary>
        private float delayTime;
        private float countTime;
        private bool isCounting;
        /// <summary>
        /// freeTime is the whole seconds displayed, computed as (int)countTime + 1. It is not reset
        /// by Hide, so OnClickStartWave still sees the last displayed value after hiding.
        /// </summary>
        private int freeTime;
        private int bonusMoney;

        private void Start()
        {
            GetButtonsList();
            InitializeButtons();
            TryHideTutorial();
            // Locks the buttons only on map 0 at normal difficulty while that map's status is
            // ZeroStar, and waits for the first tower added.
            if (Middle.UserData.Instance.GetMapStatus(0) == Middle.MapStatus.ZeroStar
                && GameData.Instance.BattleLevel == BattleLevel.Normal && GameData.Instance.MapID == 0)
            {
                buttonsLocked = true;
                GameData.Instance.OnTowerAdded += Instance_OnTowerAdded;
            }
        }

        private void Update()
        {
            if (isCounting)
            {
                countTime -= Time.deltaTime;
                if (countTime < 0)
                {
                    // With auto-waving on, an expired countdown starts the wave by itself, just as
                    // a click would but without bonus money or OnEarlyCall.
                    if (Singleton<TestConfig>.Instance.Autowaving)
                    {
                        countTime = 0;
                        isCounting = false;
                        SingletonMonoBehaviour<GameplayManager>.Instance.StartWave();
                        LineManager.Current.StopShadowRoad();
                        Hide();
                    }
                    else
                    {
                        // Without auto-waving, the countdown is put back to one second each time
                        // it runs out, so the wave waits for a click. The display then stays on 1
                        // (2 only on the reset frame), which is below the bonus threshold.
                        countTime = 1;
                    }
                }
                UpdateFill(countTime);
            }
        }

        public void OnClickStartWave(Vector3 bonusMoneyStartPosition)
        {
            if (buttonsLocked)
            {
                return;
            }
            // Both values are read before Hide clears isCounting and countTime. For example, with
            // a delay of 20 s and 14.5 s left, secondFromAppear is 5.5.
            bool isEarlyCall = isCounting;
            float secondFromAppear = delayTime - countTime;
            SingletonMonoBehaviour<GameplayManager>.Instance.StartWave();
            SingletonMonoBehaviour<WeaponChooseController>.Instance.CancelSelect();
            LineManager.Current.StopShadowRoad();
            Hide();
            TryHideTutorial();
            SingletonMonoBehaviour<UISoundManager>.Instance.PlayClick();
            GameData.Instance.isGameStarted = true;
            // A bonus requires more than one second displayed, that is, at least one full second
            // left. After Reload, freeTime is 0, so no bonus is given.
            if (freeTime > 1)
            {
                BonusMoney(bonusMoneyStartPosition);
            }
            GameData.Instance.isTouchButton = true;
            // OnEarlyCall fires only if the countdown was running and some time had passed since
            // it began.
            if (isEarlyCall && OnEarlyCall != null && secondFromAppear > 0)
            {
                OnEarlyCall(secondFromAppear, delayTime);
            }
        }

        public void OnMouseDown()
        {
            GameData.Instance.isTouchButton = true;
            SingletonMonoBehaviour<WeaponChooseController>.Instance.CancelSelect();
        }

        void UpdateFill(float amount)
        {

            // Truncation plus one gives the seconds shown: 2.3 s left shows 3, and 0.4 s left
            // shows 1.
            freeTime = ((int)amount) + 1;
            string txtTime = IntToFixedString.ToFixedString(freeTime);
            UpdateButtonsCountDownTime(txtTime);
        }

        public void Show(bool haveFlyEnemy, float delayTime)
        {
            LineManager.Current.StartShadowRoad(haveFlyEnemy);
            this.delayTime = delayTime;
            countTime = delayTime;
            isCounting = true;

            Debug.Log("co quai bay khong ta ?? " + haveFlyEnemy);
            ShowButtons(haveFlyEnemy);
        }

        public void Hide()
        {
            countTime = 0;
            isCounting = false;
            HideButtons();
        }

        /// <summary>
        /// Shows the buttons with the ground-enemy icon and placeholder text, with no countdown
        /// running; the wave then starts only by click.
        /// </summary>
        public void Reload()
        {
            isCounting = false;
            freeTime = 0;
            ShowButtons(false);
            UpdateButtonsCountDownTime(undeterminedTimeText);
        }

        private void BonusMoney(Vector3 bonusMoneyStartPosition)
        {
            //bonus money per second
            bonusMoney = Middle.Config.Instance.EarlyCallMoney* freeTime;
            // Adds a percentage from the EarlyCall global upgrade. For example, with
            // EarlyCallMoney 10 and 3 seconds left the base is 30, and a 20 percent buff adds
            // (int)(30 * 20 / 100) = 6, for 36.
            bonusMoney += (int)(bonusMoney * Parameter.GlobalBuff.Instance.GetValue(Parameter.GlobalUpgradeItem.EarlyCall) / 100f);
            string bonusMoneyString = string.Format("+{0}", bonusMoney);
            textBonusMoney.text = bonusMoneyString;
            bonusMoneyObject.SetActive(true);
            bonusMoneyObject.transform.position = bonusMoneyStartPosition;
            AddMoney();
        }


        //bonus Money
        private void AddMoney()
        {
            SingletonMonoBehaviour<CanvasController>.Instance.money.AddMoney(bonusMoney);
        }

        private void GetButtonsList()
        {
            // Every InMapStartWaveButton under this object, including inactive-free active ones as
            // GetComponentsInChildren returns them, becomes a managed button; this runs before
            // InitializeButtons.
            buttons = new System.Collections.Generic.List<InMapStartWaveButton>(GetComponentsInChildren<InMapStartWaveButton>());
        }

        private void InitializeButtons()
        {
            foreach (var button in buttons)
            {
                InitializeButton(button);
            }
        }

        private void InitializeButton(InMapStartWaveButton button)
        {
            button.Initialize(this);
            button.UpdateCountDownTime(undeterminedTimeText);
        }

        private void SetButtonsIconForNormalEnemies()
        {
            Sprite icon = SingletonMonoBehaviour<CanvasController>.Instance.GetCurrentLevelDifficultyIcon();
            SetButtonIcon(icon);
        }

        private void SetButtonsIconForFlyEnemies()
        {
            Sprite icon = SingletonMonoBehaviour<CanvasController>.Instance.airEnemiesLevelIcon;
            SetButtonIcon(icon);
        }

        private void SetButtonIcon(Sprite sprite)
        {
            foreach (var button in buttons)
            {
                button.SetIcon(sprite);
            }
        }

        private void ShowButtons(bool isHaveFlyEnemies)
        {
            foreach (var button in buttons)
            {
                // The icon is chosen per call: the air-enemy level icon when flying enemies are
                // coming, otherwise the icon for the current level's difficulty.
                if (isHaveFlyEnemies)
                {
                    SetButtonsIconForFlyEnemies();
                }
                else
                {
                    SetButtonsIconForNormalEnemies();
                }
                button.Show();
            }
        }

        private void HideButtons()
        {
            foreach (var button in buttons)
            {
                button.Hide();
            }
        }

        private void UpdateButtonsCountDownTime(string timeString)
        {
            for (int i = 0; i < buttons.Count; i++)
            {
                buttons[i].UpdateCountDownTime(timeString);
            }
        }

        private void TryHideTutorial()
        {
            if (tutorialObject != null)
            {
                tutorialObject.SetActive(false);
            }
        }

        private void TryShowTutorial()
        {
            if (tutorialObject != null)
            {
                tutorialObject.SetActive(true);
            }
        }

        private void Instance_OnTowerAdded(TowerModel towerModel)
        {
            // Unsubscribes at once, so only the first tower added after Start is watched.
            GameData.Instance.OnTowerAdded -= Instance_OnTowerAdded;
            towerModel.OnUpgrade += TowerModel_OnUpgrade;
        }

        private void TowerModel_OnUpgrade(TowerModel oldTower, TowerModel newTower)
        {
            // The first upgrade of that tower removes the lock and shows the tutorial object, if
            // one is assigned.
            oldTower.OnUpgrade -= TowerModel_OnUpgrade;
            buttonsLocked = false;
            TryShowTutorial();
        }
    }
}

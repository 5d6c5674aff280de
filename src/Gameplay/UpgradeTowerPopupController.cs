/*
 * The popup of the tower the player tapped: it shows the tower's level and the next level, and
 * offers upgrade, sell and hellfire. Current is the popup of the running battle.
 */
using Parameter;
using UnityEngine;
using UnityEngine.UI;

namespace Gameplay
{
    public class UpgradeTowerPopupController : MonoBehaviour
    {
        public static UpgradeTowerPopupController Current { get; set; }

        public bool isOpen;

        /// <summary>Whether a tap outside the popup may close it now.</summary>
        public bool isAvailableToClose;

        /// <summary>Keeps the popup open on a tap outside it, even when it may close.</summary>
        public bool LockCloseOnClickOutside { get; set; }

        [SerializeField] private GroupControllTowerButtons panel;
        [SerializeField] private Text titleText;
        [SerializeField] private Text sellText;
        [SerializeField] private GameObject nextLevelInfo;
        [SerializeField] private Text nextLevelText;
        /// <summary>The next normal level's button, then the two ultimate branches' (levels 3 and 4).</summary>
        [SerializeField] private UpgradeTowerButtonController[] upgradeButtons;
        [SerializeField] private GameObject ulti2LockIcon;
        [SerializeField] private HellfireButtonController hellfireButton;
        [SerializeField] private WarningUlti2LockPopupController warningUlti2Lock;
        [SerializeField] private TowerInformationPopupController towerInformation;
        [SerializeField] private Text towerInformationText;

        public TowerModel Tower { get; private set; }

        private bool shownCanHellFire;
        private int shownTenths;

        private void Awake()
        {
            Current = this;
        }

        private void Update()
        {
            // The button is redrawn when the tower becomes ready or its charge passes another tenth.
            if (isOpen && (Tower.CanHellFire != shownCanHellFire || (int)(Tower.HellFirePercent / 10) != shownTenths))
            {
                ShowHellFire();
            }
        }

        /// <summary>Shows the tower's level, sell value and upgrades, and its range circle.</summary>
        public void Open(TowerModel tower)
        {
            Tower = tower;
            Parameter.Tower p = tower.OriginalParameter;
            isOpen = true;
            isAvailableToClose = true;
            panel.gameObject.SetActive(true);
            panel.Open();
            panel.DisableConfirmOtherButtons(null);
            HideNextLevelInfo();
            ShowHellFire();
            titleText.text = p.name + " LV " + (tower.Level + 1);
            sellText.text = "SELL " + p.value;
            upgradeButtons[0].gameObject.SetActive(tower.Level < 2);
            upgradeButtons[1].gameObject.SetActive(tower.Level == 2);
            upgradeButtons[2].gameObject.SetActive(tower.Level == 2);
            ulti2LockIcon.SetActive(!tower.UnlockUlti2);
            upgradeButtons[0].Level = tower.Level + 1;
            foreach (UpgradeTowerButtonController button in upgradeButtons)
            {
                if (button.gameObject.activeSelf)
                {
                    button.GetComponentInChildren<Text>().text = string.Empty + TowerParameter.Instance.GetPrice(tower.Id, button.Level);
                }
            }
            towerInformationText.text = p.name + ": " + p.description;
            TowerRangeController range = GameplayManager.Instance.towerRange.GetComponent<TowerRangeController>();
            range.tower = tower.gameObject;
            range.SetRangeAttackMax(p.attackRangeMax / 100f);
            range.SetRangeAttackMin(p.attackRangeMin / 100f);
        }

        void ShowHellFire()
        {
            shownCanHellFire = Tower.CanHellFire;
            shownTenths = (int)(Tower.HellFirePercent / 10);
            hellfireButton.UpdateStatusButton(shownCanHellFire, Tower.HellFirePercent);
        }

        public void ClosePopup()
        {
            isOpen = false;
            panel.Close();
            panel.gameObject.SetActive(false);
            if (towerInformation.isOpen)
            {
                towerInformation.Close();
            }
            if (Tower != null)
            {
                GameplayManager.Instance.towerRange.GetComponent<TowerRangeController>().HideRange(Tower.gameObject);
            }
            Tower = null;
        }

        public void ShowNextLevelInfo(int level)
        {
            Parameter.Tower next = TowerParameter.Instance.GetTowerParameter(Tower.Id, level);
            nextLevelInfo.SetActive(true);
            nextLevelText.text = next.descriptionUpgrade + " (damage " + next.damageRound + ")";
        }

        public void HideNextLevelInfo()
        {
            nextLevelInfo.SetActive(false);
        }

        public void ShowUlti2Lock()
        {
            warningUlti2Lock.Open();
        }

        public void OpenTowerInformation()
        {
            towerInformation.Open();
        }

        /// <summary>Pays and replaces the tower with the given level's tower, if the money is enough.</summary>
        public void OnUpgrade(int level)
        {
            if (TowerParameter.Instance.GetPrice(Tower.Id, level) > GameData.Instance.Money)
            {
                SingletonMonoBehaviour<UISoundManager>.Instance.PlayDenied();
                return;
            }
            TowerModel tower = Tower;
            ClosePopup();
            tower.Upgrade(level);
        }

        /// <summary>Pays back the tower's sell value and takes it off the map.</summary>
        public void OnSell()
        {
            TowerModel tower = Tower;
            ClosePopup();
            GameData.Instance.Money += tower.OriginalParameter.value;
            tower.ReturnPool(true);
        }

        public void OnHellfire()
        {
            TowerModel tower = Tower;
            ClosePopup();
            tower.StartHellFire();
        }
    }
}

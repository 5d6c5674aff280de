/*
 * Drives the star-spending upgrade screen. It loads saved upgrade progress, binds each
 * TierController's two options to the matching tier status, shows stars and diamonds, and manages
 * the selected option's details along with the upgrade and reset buttons. Options call
 * SetSelectedSkill and query IsTierUpgradable and IsPurchasable, while RefreshUi recomputes the
 * remaining stars and refreshes every option. Upgrading raises one option level for level+1 stars
 * and saves; resetting spends diamonds, clears progress and rebinds the options. After either
 * change, GlobalBuff and TowerParameter are told to refresh.
 */
using System.Collections.Generic;
using Middle;
using Parameter;
using UnityEngine;

namespace WorldMap
{
    public class UpgradePopupController : NGUIPopupController
    {
        [SerializeField]
        private int resetCost;

        [SerializeField]
        [Header("Resources")]
        private UILabel starsLabel;

        [SerializeField]
        private UILabel diamondsLabel;

        [SerializeField]
        [Header("Selected skill")]
        private GameObject selectedRegionWrapper;

        [SerializeField]
        private GameObject notSelectedObject;

        [SerializeField]
        private UILabel selectedSkillTitle;

        [SerializeField]
        private UILabel selectedSkillDescription;

        [SerializeField]
        private UISprite selectedSkillIcon;

        [SerializeField]
        private GameObject selectedSkillLevel1;

        [SerializeField]
        private GameObject selectedSkillLevel2;

        [SerializeField]
        private GameObject selectedSkillLevel3;

        [SerializeField]
        [Header("Button Upgrade")]
        private UIButton upgradeButton;

        [SerializeField]
        private UILabel upgradeCostLabel;

        [SerializeField]
        [Header("Button Reset")]
        private UIButton resetButton;

        [SerializeField]
        private UILabel resetCostLabel;

        [SerializeField]
        [Space]
        private List<TierController> tierControllers = new List<TierController>();

        private TierOptionController selectedTierOptionController;

        private int selectedTierId;
        private TierUpgradeStatus selectedTier;

        private int selectedOption;

        private List<TierUpgradeStatus> tiersProgress;

        private Middle.GlobalUpgradeProgress globalUpgradeProgress;
        private Middle.GlobalUpgradeProgressData globalUpgradeProgressData;

        /// <summary>
        /// Stars earned minus stars spent; computed only in RefreshUi and read by IsPurchasable.
        /// </summary>
        private int starsRemained;

        [Header("NGUI Scrollview")]
        [SerializeField]
        private UIScrollView uIScrollView;

        [Header("Confirm Tutorial Popup")]
        [SerializeField]
        private GameObject confirmTutorialPopup;

        public override void Open()
        {
            base.Open();

            BasicOpen();
        }

        public override void Close()
        {
            base.Close();

            BasicClose();
        }

        public bool IsOn()
        {
            return gameObject.activeSelf;
        }

        /// <summary>
        /// Progress must be loaded before the options are bound, because binding runs each option's
        /// RefreshUI, which indexes tiersProgress.
        /// </summary>
        public void Awake()
        {
            GetProgress();

            InitializeTierOptionControllers();
        }

        /// <summary>
        /// Show the global upgrade instruction panel
        /// </summary>
        public void ShowInstruction()
        {
            SingletonMonoBehaviour<WorldMap.UIRootController>.Instance.upgradeTutorialPopupController.Open();
        }

        public void SetSelectedSkill(TierOptionController selectedTierOptionController, int tierId, TierUpgradeStatus selectedTier, int selectedOption)
        {
            // Returns the previous option to its normal sprite; the calling option applies its
            // selected sprite afterwards.
            if (this.selectedTierOptionController != null)
            {
                this.selectedTierOptionController.SetVisualNormal();
            }

            this.selectedTierOptionController = selectedTierOptionController;
            selectedTierId = tierId;
            this.selectedTier = selectedTier;
            this.selectedOption = selectedOption;

            RefreshUi();
        }

        public void RefreshUi()
        {
            int starsEarned = Middle.UserData.Instance.StarCount;
            // Computed before the option loop because each option's RefreshUI may call
            // IsPurchasable, which reads starsRemained.
            starsRemained = starsEarned - globalUpgradeProgressData.StarsSpent;
            int diamondsCount = Middle.Config.Instance.NumberDiamond;

            foreach (TierController tierController in tierControllers)
            {
                tierController.Option1.RefreshUI();
                tierController.Option2.RefreshUI();
            }

            starsLabel.text = string.Format("{0}/{1}", starsRemained, starsEarned);
            diamondsLabel.text = diamondsCount.ToString();

            // Reset needs enough diamonds and at least one star spent; for example, 10 earned and
            // 10 remaining leaves it disabled.
            resetButton.isEnabled = resetCost <= diamondsCount && starsRemained != starsEarned;

            // With no selection, the detail area is swapped for the placeholder and upgrading is
            // disabled.
            if (selectedTier == null)
            {
                selectedRegionWrapper.SetActive(false);
                notSelectedObject.SetActive(true);
                upgradeButton.isEnabled = false;
                return;
            }

            selectedRegionWrapper.SetActive(true);
            notSelectedObject.SetActive(false);
            upgradeButton.isEnabled = true;

            TierOptionParameter tierSelectedParameter = GlobalUpgradeParameter.Instance.GetTierOptionParameter(selectedTierId, selectedOption);

            int currentUpgradeLevel = selectedTier.GetLevel(selectedOption);

            selectedSkillDescription.text = tierSelectedParameter.Description;
            selectedSkillTitle.text = string.Format("{0} - Level {1}", tierSelectedParameter.Title, currentUpgradeLevel);
            selectedSkillLevel1.SetActive(currentUpgradeLevel >= 1);
            selectedSkillLevel2.SetActive(currentUpgradeLevel >= 2);
            selectedSkillLevel3.SetActive(currentUpgradeLevel >= 3);

            // The detail icon copies the selected option's atlas, sprite, position and size so
            // both look the same.
            selectedSkillIcon.atlas = selectedTierOptionController.Icon.atlas;
            selectedSkillIcon.spriteName = selectedTierOptionController.Icon.spriteName;

            selectedSkillIcon.transform.localPosition = selectedTierOptionController.Icon.transform.localPosition;

            selectedSkillIcon.width = selectedTierOptionController.Icon.width;
            selectedSkillIcon.height = selectedTierOptionController.Icon.height;

            // Enabled only when the tier is unlocked and the next level is affordable; the label
            // shows the cost, for example 3 stars to go from level 2 to level 3.
            if (IsTierUpgradable(selectedTierId, selectedOption) && IsPurchasable(selectedTier, selectedOption))
            {
                upgradeButton.isEnabled = true;

                upgradeCostLabel.text = (selectedTier.GetLevel(selectedOption) + 1).ToString();
            }
            else
            {
                upgradeButton.isEnabled = false;

            }
        }

        /// <summary>
        /// Costs level+1 stars, so levels 1, 2 and 3 cost 1, 2 and 3 stars, 6 in all; the stars
        /// spent and the level change in the cached progress data before SaveData.
        /// </summary>
        public void UpgradeCurrentOption()
        {
            int cost = selectedTier.GetLevel(selectedOption) + 1;

            globalUpgradeProgressData.StarsSpent += cost;
            // Any option other than 1 raises Option2Level.
            if (selectedOption == 1)
            {
                selectedTier.Option1Level++;
            }
            else
            {
                selectedTier.Option2Level++;
            }

            globalUpgradeProgress.SaveData();

            GlobalBuff.Instance.RefreshBuff();
            TowerParameter.Instance.RefreshParameter();

            SingletonMonoBehaviour<UISoundManager>.Instance.PlayClick();
        }

        public void ResetUpgrade()
        {
            // Diamonds are charged here; whether the player has enough is judged in RefreshUi when
            // it enables the reset button.
            Middle.Config.Instance.NumberDiamond -= resetCost;

            globalUpgradeProgress.ResetData();
            globalUpgradeProgress.SaveData();
            // Progress references are reloaded and every option is rebound after ResetData, and
            // the selection is dropped so the next RefreshUi shows the placeholder.
            GetProgress();
            InitializeTierOptionControllers();
            selectedTier = null;
            GlobalBuff.Instance.RefreshBuff();
            TowerParameter.Instance.RefreshParameter();

            SingletonMonoBehaviour<UISoundManager>.Instance.PlayClick();
        }

        public void ShowConfirmTutorialPopup()
        {
            confirmTutorialPopup.SetActive(true);
        }

        public void HideConfirmTutorialPopup()
        {
            confirmTutorialPopup.SetActive(false);

            SingletonMonoBehaviour<UISoundManager>.Instance.PlayClick();
        }

        public void EnableScrollView()
        {
            uIScrollView.restrictWithinPanel = true;
        }

        public void DisableScrollView()
        {
            uIScrollView.restrictWithinPanel = false;
        }

        /// <summary>
        /// Cost is the option's current level plus one, for example 1 star at level 0; the option
        /// is affordable when the cost does not exceed starsRemained.
        /// </summary>
        public bool IsPurchasable(TierUpgradeStatus tierUpgradeStatus, int option)
        {
            int cost = tierUpgradeStatus.GetLevel(option) + 1;
            return cost <= starsRemained;
        }

        /// <summary>
        /// A tier can be upgraded only while it is not maxed and, except for tier 0, only when the
        /// tier before it is maxed; the status's own IsUpgradable then decides. For example, tier 2
        /// with tier 1 not maxed returns false.
        /// </summary>
        public bool IsTierUpgradable(int tierId, int option)
        {
            // tierId indexes tiersProgress directly, so it must be within the range of the saved
            // tier list.
            TierUpgradeStatus selectedTierProgress = tiersProgress[tierId];

            TierUpgradeStatus previousTierProgress = tierId > 0 ? tiersProgress[tierId - 1] : null;

            if (!selectedTierProgress.IsMaxed) // not maxed
            {
                if (previousTierProgress == null) // first tier
                {
                    return selectedTierProgress.IsUpgradable(option);
                }
                else // not first then check previous tier
                {
                    if (previousTierProgress.IsMaxed)
                    {
                        return selectedTierProgress.IsUpgradable(option);
                    }
                }
            }

            return false;
        }

        private void GetProgress()
        {
            // Caches the progress object, its tier list and its data from the user-data singleton;
            // later upgrades change progress through these cached references.
            globalUpgradeProgress = UserDataScriptableObject.Instance.GlobalUpgradeProgress;
            tiersProgress = globalUpgradeProgress.Data.Tiers;
            globalUpgradeProgressData = UserDataScriptableObject.Instance.GlobalUpgradeProgress.Data;
        }

        /// <summary>
        /// This constructs the TierOptionControllers with proper level defined by tiersProgress
        /// </summary>
        private void InitializeTierOptionControllers()
        {
            // Tier controller i is bound to tiersProgress[i] with option numbers 1 and 2, so the
            // list needs at least as many tiers as there are controllers.
            for (int i = 0; i < tierControllers.Count; i++)
            {
                TierController tierController = tierControllers[i];
                tierController.Option1.Initialize(this, i, tiersProgress[i], 1);
                tierController.Option2.Initialize(this, i, tiersProgress[i], 2);
            }
        }

        [ContextMenu("Test")]
        public void Test()
        {
            upgradeButton.isEnabled = false;
        }
    }
}

/*
 * Represents one of a tier's two upgrade options in the upgrade popup. It reads the option's level
 * from the shared TierUpgradeStatus, lights up to three level marks, turns grey when not
 * upgradable and swaps between normal and selected sprites. The popup calls Initialize with a
 * reference to itself, the tier index, the status object and the option number 1 or 2. Selecting
 * the option reports back to the popup, and the popup's refresh then calls RefreshUI on every
 * option.
 */
using Middle;
using Parameter;
using UnityEngine;

namespace WorldMap
{
    public class TierOptionController : MonoBehaviour
    {
        [SerializeField] private GameObject levelMark1;
        [SerializeField] private GameObject levelMark2;
        [SerializeField] private GameObject levelMark3;
        [SerializeField] private UISprite icon;

        [SerializeField]
        private string normalSpriteName = string.Empty;
        [SerializeField]
        private string selectedSpriteName = string.Empty;

        [SerializeField]
        [Header("Sprite state")]
        private UISprite sprite;

        [SerializeField]
        private UIButton button;

        private UpgradePopupController upgradePopupController;
        private TierController tierController;

        private Color selectableColor = new Color(255, 255, 255);
        private Color unselectableColor = new Color(100, 100, 100);
        [SerializeField]
        private Vector2 normalSpriteSize;
        [SerializeField]
        private Vector2 selectedSpriteSize;


        private int tierId;

        private TierUpgradeStatus tier;

        private int option;

        /// <summary>
        /// Cached copy of this option's level, read by the parent TierController's TofenleFen; only
        /// RefreshUI updates it.
        /// </summary>
        [HideInInspector]
        public int level;
        public int Option
        {
            get { return option; }
            private set { option = value; }
        }

        public TierUpgradeStatus Tier
        {
            get { return tier; }
            set { tier = value; }
        }

        public UISprite Icon
        {
            get { return icon; }
            private set { icon = value; }
        }

        public void Initialize(UpgradePopupController upgradePopupController, int tierId, TierUpgradeStatus tier, int option)
        {
            this.upgradePopupController = upgradePopupController;
            this.tierId = tierId;
            this.tier = tier;
            this.option = option;
            RefreshUI();
        }

        /// <summary>
        /// The popup first returns any previously selected option to its normal sprite, so the
        /// selected look must be applied after that call; clicking the same option twice still
        /// leaves it selected.
        /// </summary>
        public void SetAsSelectedSkill()
        {
            upgradePopupController.SetSelectedSkill(this, tierId, tier, option);
            SetVisualSelected();
            SingletonMonoBehaviour<UISoundManager>.Instance.PlayClick();
        }

        public void RefreshUI()
        {
            // Any option number other than 1 reads Option2Level.
            int optionLevel = option == 1 ? tier.Option1Level : tier.Option2Level;

            level = optionLevel;
            // The level field is written before this call because the parent label sums the level
            // fields of both options.
            GetComponentInParent<TierController>().SetLabelTofenleFen();
            levelMark1.SetActive(optionLevel >= 1);
            levelMark2.SetActive(optionLevel >= 2);
            levelMark3.SetActive(optionLevel >= 3);
            if (isUpgradable(tierId, Option, tier))
            {
                SetVisualSelectable();
            }
            else
            {
                SetVisualUnSelectable();
            }
        }

        private bool isUpgradable(int selectedTierId, int selectedOption, TierUpgradeStatus tierUpgradeStatus)
        {
            // An option counts as selectable as soon as either option of its tier has any level;
            // only an untouched tier asks the popup whether the tier is unlocked and the next
            // level is affordable.
            if (tierUpgradeStatus.Option1Level+tierUpgradeStatus.Option2Level >0)
            {
                return true;
            }
            return upgradePopupController.IsTierUpgradable(selectedTierId, selectedOption)
                   && upgradePopupController.IsPurchasable(tierUpgradeStatus, selectedOption);
        }

        public void SetVisualNormal()
        {
            sprite.spriteName = normalSpriteName;
            sprite.SetDimensions((int)normalSpriteSize.x, (int)normalSpriteSize.y);
            button.normalSprite = normalSpriteName;
        }

        public void SetVisualSelected()
        {
            sprite.spriteName = selectedSpriteName;
            sprite.SetDimensions((int)selectedSpriteSize.x, (int)selectedSpriteSize.y);
            button.normalSprite = selectedSpriteName;
        }

        /// <summary>
        /// Fetches the button and sprite on this same object, replacing the serialized references,
        /// before any visual setter uses them.
        /// </summary>
        public void Awake()
        {
            button = GetComponent<UIButton>();
            sprite = GetComponent<UISprite>();
            tierController = GetComponentInParent<TierController>();
        }

        public void SetVisualSelectable()
        {
            sprite.color = Color.white;
        }

        public void SetVisualUnSelectable()
        {
            sprite.color = Color.gray;
        }
    }
}

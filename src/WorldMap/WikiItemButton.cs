/*
 * Buttons in the wiki scroll lists: one base class with one subclass for each item kind. Init runs
 * the hooks in a fixed order, with SetItemIndex first because the sprite, size and name hooks read
 * itemIndex. Each subclass's Awake sets the type that ShowContent passes on to the shared detail
 * panel. A click marks the button in its toggle group and shows its content. Selected also writes
 * the button's index into its tab's scroll view, so the same item is picked again when the tab
 * reopens.
 */
using UnityEngine;

namespace WorldMap
{
    public class WikiEnemyButtonController : WikiItemButton
    {

        public override void Awake()
        {
            base.Awake();
            wikiItemType = WikiItemType.Enemy;
        }
        protected override void SetItemIndex()
        {
            base.SetItemIndex();
            // Clones of enemy buttons receive an id from the filtered enemy list as index, so
            // itemIndex is that id.
            itemIndex = index;
        }
        protected override void SetSprite()
        {
            base.SetSprite();
            icon.spriteName = "enemy_icon_" + itemIndex;
        }
        protected override void SetItemSelectedId()
        {
            base.SetItemSelectedId();
            WikiPopupManager.Instance.wikiScrollViewEnemyController.itemSelectedId = transform.GetSiblingIndex();
        }
        /// <summary>
        /// Enemies take a per-id size percent from the enemy parameters; towers use a fixed 100.
        /// </summary>
        protected override void SetImageSize()
        {
            base.SetImageSize();
            imageSizePercent = Parameter.EnemyParameterManager.Instance.GetSizePercent(itemIndex);
        }
    }
    public class WikiItemButton : ButtonController, IToggle
    {
        protected int index;
        protected int itemIndex;
        protected int imageSizePercent;

        protected WikiItemType wikiItemType;
        [SerializeField] protected UISprite icon;
        /// <summary>
        /// A selected button shows its icon fully opaque; unselected buttons are shown at half
        /// alpha.
        /// </summary>
        Color selectedColor = Color.white;
        Color unSelectedColor = new Color(1, 1, 1, 0.5f);

        protected float deltaTimeEffectSelectButton = 0.2f;

        public WikiItemButton()
        {

        }
        public virtual void Awake()
        {
        }
        /// <summary>
        /// Selection goes through the ToggleMemberController before the panel is filled;
        /// DefaultSelected does the same two steps in reverse order.
        /// </summary>
        public override void OnClick()
        {
            base.OnClick();

            GetComponent<ToggleMemberController>().Selected();
            ShowContent();
        }

        protected virtual void ShowContent()
        {
            // Passes imageSizePercent as a percent; the panel divides it by 100.
            WikiPopupManager.Instance.wikiItemContentController.Init(wikiItemType, itemIndex, index, imageSizePercent);
        }
        /// <summary>
        /// Called once per button by the scroll view, after Awake has set wikiItemType.
        /// </summary>
        public virtual void Init(int index)
        {
            this.index = index;
            SetItemIndex();
            SetImageSize();
            SetSprite();
            SetGameObjectName();
        }
        public void DefaultSelected()
        {
            ShowContent();
            GetComponent<ToggleMemberController>().Selected();
        }
        public void Selected()
        {
            icon.color = selectedColor;
            // Records the index in the owning scroll view, so SelectedDefault picks this button
            // again on the next Enable.
            SetItemSelectedId();
        }
        public void UnSelected()
        {
            icon.color = unSelectedColor;
        }
        protected virtual void SetItemIndex()
        {
        }
        protected virtual void SetSprite()
        {
        }
        protected virtual void SetItemSelectedId()
        {
        }
        protected virtual void SetGameObjectName()
        {
        }
        protected virtual void SetImageSize()
        {
        }

    }
    public class WikiTowerButtonController : WikiItemButton
    {
        public WikiTowerButtonController()
        {

        }
        public override void Awake()
        {
            base.Awake();
            wikiItemType = WikiItemType.Tower;
        }

        protected override void SetItemIndex()
        {
            base.SetItemIndex();
            itemIndex = index;
        }
        protected override void SetSprite()
        {
            base.SetSprite();
            icon.spriteName = "tower_icon_" + itemIndex;
        }
        protected override void SetItemSelectedId()
        {
            base.SetItemSelectedId();
            WikiPopupManager.Instance.wikiScrollViewTowerController.itemSelectedId = index;
        }
        protected override void SetImageSize()
        {
            base.SetImageSize();
            // Towers always use full size, 100 percent.
            imageSizePercent = 100;
        }
        protected override void SetGameObjectName()
        {
            base.SetGameObjectName();
            gameObject.name = "Tower button " + itemIndex;
        }
    }
    /// <summary>
    /// SetImageSize is not overridden here, so weapon buttons keep imageSizePercent at 0 and the
    /// panel receives 0.
    /// </summary>
    public class WikiWeaponButtonController : WikiItemButton
    {
        public WikiWeaponButtonController()
        {

        }

        public override void Awake()
        {
            base.Awake();
            wikiItemType = WikiItemType.Weapon;
        }
        protected override void SetItemIndex()
        {
            base.SetItemIndex();
            itemIndex = index;
        }
        protected override void SetSprite()
        {
            base.SetSprite();
            icon.spriteName = "weapon_icon_" + itemIndex;
        }
        protected override void SetItemSelectedId()
        {
            base.SetItemSelectedId();
            WikiPopupManager.Instance.wikiScrollViewWeaponController.itemSelectedId = index;
        }

    }
}

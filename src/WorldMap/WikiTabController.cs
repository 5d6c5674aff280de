/*
 * Tabs of the wiki popup. A click passes selection to the tab's ToggleMemberController, and the
 * Selected and UnSelected overrides change the dimming and show or hide the matching scroll view.
 * Each Selected enables its list before ShowFor sets the panel captions. The list's delayed
 * default selection then fills in the values.
 */
using UnityEngine;

namespace WorldMap
{
    public class WikiEnenmyTabController : WikiTabController
    {
        public WikiEnenmyTabController()
        {

        }
        public override void Selected()
        {
            base.Selected();
            // Enable builds the buttons on first use and schedules the default selection, which
            // calls Init on the panel after ShowForEnemy has set the captions.
            WikiPopupManager.Instance.wikiScrollViewEnemyController.Enable();
            WikiPopupManager.Instance.wikiItemContentController.ShowForEnemy();
        }
        public override void UnSelected()
        {
            base.UnSelected();
            // Only hides the list; its buttons and itemSelectedId are kept for the next selection.
            WikiPopupManager.Instance.wikiScrollViewEnemyController.Disable();
        }
    }
    /// <summary>
    /// Keeps only the base click behaviour and colour change, with no scroll view of its own.
    /// </summary>
    public class WikiHellfireTabController : WikiTabController
    {
        public WikiHellfireTabController()
        {

        }

        public override void OnClick()
        {
            base.OnClick();
          
        }
    }
    public class WikiTabController : ButtonController, IToggle
    {

        UISprite buttonImage;
        float deltaTimeEffect = 0.2f;
        public WikiTabController()
        {

        }

        void Start()
        {
            buttonImage = GetComponent<UISprite>();
        }
        public override void OnClick()
        {
            base.OnClick();
            GetComponent<ToggleMemberController>().Selected();

        }
        [ContextMenu("Selected")]
        public virtual void Selected()
        {
            // Full opacity marks the active tab; UnSelected drops alpha to 0.5, the same as
            // unselected item buttons.
            GetComponent<UISprite>().color = Color.white;
        }
        [ContextMenu("UnSelected")]
        public virtual void UnSelected()
        {
            GetComponent<UISprite>().color = new Color(1, 1, 1, 0.5f);
        }
    }
    public class WikiTowerTabController : WikiTabController
    {
        public WikiTowerTabController()
        {

        }

        public override void Selected()
        {
            base.Selected();
            WikiPopupManager.Instance.wikiScrollViewTowerController.Enable();
            WikiPopupManager.Instance.wikiItemContentController.ShowForTower();
        }
        public override void UnSelected()
        {
            base.UnSelected();
            WikiPopupManager.Instance.wikiScrollViewTowerController.Disable();
        }
    }


    public class WikiWeaponTabController : WikiTabController
    {
        public WikiWeaponTabController()
        {

        }
        public override void Selected()
        {
            base.Selected();
            WikiPopupManager.Instance.wikiScrollViewWeaponController.Enable();
            WikiPopupManager.Instance.wikiItemContentController.ShowForWeapon();
        }
        public override void UnSelected()
        {
            base.UnSelected();
            WikiPopupManager.Instance.wikiScrollViewWeaponController.Disable();
        }
    }
}

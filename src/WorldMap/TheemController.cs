/*
 * Controls one map theme on the world map. It collects the map buttons among its direct children
 * and shows either the active or the inactive look. The theme's buttons are shown with the active
 * look and hidden with the inactive one. Init must be called to build the button list and apply
 * the view. The class can also open the shop on its map tab to unlock the theme.
 */
using UnityEngine;
using System.Collections.Generic;
using Middle;
using GALDETRO.Core;
using GALDETRO.Core.Architecture;

namespace WorldMap
{
    public class TheemController : MonoBehaviour
    {
        [SerializeField]
        GameObject activeImage;
        [SerializeField]
        GameObject inactiveImage;
        /// <summary>
        /// Cleared and rebuilt from the direct children by Init, so values set in the inspector are
        /// replaced.
        /// </summary>
        [SerializeField]
        List<MapButtonController> listMapButtonController = new List<MapButtonController>();
        /// <summary>
        /// Theme 0 always counts as unlocked, and any other id asks the saved user data.
        /// </summary>
        [SerializeField]
        int mapThemeId = 1;

        public void Init()
        {
            AddListMapButton();
            SetView();
        }

        void SetView()
        {
            if (IsUnlocked())
            {
                ViewActive();
            }
            else
            {
                ViewInactive();
            }
        }

        /// <summary>
        /// Only direct children are searched; buttons nested deeper are not collected.
        /// </summary>
        void AddListMapButton()
        {
            listMapButtonController.Clear();
            foreach (Transform child in transform)
            {
                MapButtonController mapButton = child.GetComponent<MapButtonController>();
                if (mapButton)
                {
                    listMapButtonController.Add(mapButton);
                }
            }
        }

        /// <summary>
        /// Also callable from the inspector's context menu. activeImage is required, while
        /// inactiveImage may be left empty.
        /// </summary>
        [ContextMenu("ViewActive")]
        public void ViewActive()
        {
            activeImage.SetActive(true);
            if (inactiveImage)
            {
                inactiveImage.SetActive(false);
            }
            MapButton_Display();
        }

        [ContextMenu("ViewInactive")]
        public void ViewInactive()
        {
            activeImage.SetActive(false);
            if (inactiveImage)
            {
                inactiveImage.SetActive(true);
            }
            MapButton_Hide();
        }

        /// <summary>
        /// True when at least one collected button is not locked; an empty list gives false.
        /// </summary>
        bool IsActive()
        {
            if (listMapButtonController.Count > 0)
            {
                foreach (MapButtonController mapButton in listMapButtonController)
                {
                    if (!mapButton.locked)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        bool IsUnlocked()
        {
            if (mapThemeId == 0)
            {
                return true;
            }
            // A true result from the user data selects the active view.
            return UserData.Instance.GetMapThemeLockStatus(mapThemeId);
        }

        void MapButton_Display()
        {
            foreach (MapButtonController mapButton in listMapButtonController)
            {
                mapButton.gameObject.SetActive(true);
            }
        }

        void MapButton_Hide()
        {
            foreach (MapButtonController mapButton in listMapButtonController)
            {
                mapButton.gameObject.SetActive(false);
            }
        }

        public void AskToUnlockMapTheme()
        {
            OpenShopToUnlockMapTheme();
        }

        /// <summary>
        /// The ShopClosed handler only removes itself, so each subscription reacts to a single shop
        /// close and the theme view is not redrawn there.
        /// </summary>
        void OpenShopToUnlockMapTheme()
        {
            MonoBehaviourSingleton<ApplicationEntry>.Instance.Service.Shop.ShopClosed += Shop_ShopClosed;
            MonoBehaviourSingleton<ApplicationEntry>.Instance.Service.Shop.ShowShop(ShopTab.Map);
        }

        void Shop_ShopClosed()
        {
            MonoBehaviourSingleton<ApplicationEntry>.Instance.Service.Shop.ShopClosed -= Shop_ShopClosed;
        }
    }
}

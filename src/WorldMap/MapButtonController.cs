/*
 * One campaign map node on the world map. SetValue collects the map name, star count, star
 * requirement and paid unlock from the parameter and user data singletons. It then works out the
 * lock state, may add one-shot centering, applies the test config overrides, and shows the locked
 * or unlocked visuals. OnClick warns on locked maps and stops when the star requirement is unmet.
 * Otherwise the first click selects the map and a second click on the already selected map opens
 * its level popup after a delay.
 */
namespace WorldMap
{
    using UnityEngine;
    using Middle;

    using GALDETRO.Core.PlayerData;
    using MyCustom;
    using GALDETRO.Core;
    using Data;
    using GALDETRO.Core.PlatformSpecific;

    public class MapButtonController : CustomMonoBehaviour
    {
        /// <summary>
        /// Zero-based index into the map status list and the world map parameters.
        /// </summary>
        public int id;

        [SerializeField]
        private GameObject lockImage;
		  
        [SerializeField]
        private GameObject boxObj;

        [SerializeField]
        private UISprite[] starSprites;

        [SerializeField]
        private UILabel mapno;

        public Transform parentAnchor;
        /// <summary>
        /// A negative value marks the map as not yet reached when CheckLockStatus runs. Zero or
        /// more is the number of stars shown.
        /// </summary>
        private int starNumber;
        private string mapName;
        public bool locked;

        /// <summary>
        /// Set as a side effect of CheckLockStatus, and read only by OnClick.
        /// </summary>
        private bool isRequireStar;
        private int starCountRequirement;

        private bool unlockedByMoney;

        private bool isSelectMap;


        public void Init()
        {
            SetValue();
        }

        public void Reload()
        {
            SetValue();
        }

        private void SetValue()
        {
            mapName = Parameter.WorldMapParameter.Instance.GetMapInfo(id).name;

            UserData.Instance.GetMapStatus();
            starNumber = (int)UserData.Instance.GetMapStatus()[id];

            starCountRequirement = Parameter.WorldMapParameter.Instance.GetStarCountRequirement(id);

            unlockedByMoney = UserData.Instance.HasUnlockedMap(id);

            // Must run after starNumber and starCountRequirement are loaded, since CheckLockStatus
            // reads both.
            locked = CheckLockStatus();
            AddUIChildCenter();
            if (Singleton<TestConfig>.Instance.UnlockAllMaps)
            {
                locked = false;
                // Under the test switch, five stars are also written back through
                // UserData.SetMapStatus.
                starNumber = 5;
                UserData.Instance.SetMapStatus(id, starNumber);
            }
            // For example, a test value of 8 unlocks ids 0 to 7.
            if (Singleton<TestConfig>.Instance.maxMapIdUnlocked > 0 && id < Singleton<TestConfig>.Instance.maxMapIdUnlocked)
            {
                locked = false;
            }
            if (locked)
                ViewLocked();
            else
                ViewUnlocked();
        }

        /// <summary>
        /// The star requirement only sets isRequireStar and never changes the returned lock state.
        /// A map is unlocked when the previous map has any stars. Otherwise it is locked when id
        /// exceeds lastMapIdPlayed + 1, and failing that, locked only when starNumber is negative.
        /// Example: for id 3, map 2 having 2 stars unlocks it. If map 2 has 0 stars and
        /// lastMapIdPlayed is 1, then 3 &gt; 2 and it is locked.
        /// </summary>
        private bool CheckLockStatus()
        {
            if (MiddleDelivery.Instance.GetStarCount() < starCountRequirement)
                isRequireStar = true;
            else
                isRequireStar = false;

            if (id - 1 >= 0)
            {
                int previousMapStarNumber = (int)UserData.Instance.GetMapStatus()[id - 1];
                if (previousMapStarNumber > 0)
                {
                    return false;
                }
            }

            if (id > UserData.Instance.lastMapIdPlayed + 1)
                return true;

            return starNumber < 0;
        }

        private void AddUIChildCenter()
        {
            int mapMaxIdUnlocked = UserData.Instance.lastMapIdPlayed;
            if(Singleton<TestConfig>.Instance.maxMapIdUnlocked > 0)
            {
                mapMaxIdUnlocked = Singleton<TestConfig>.Instance.maxMapIdUnlocked;
            }
            // Exactly one anchor map is chosen per progress band: 4–9 uses map 6, 10–14 uses map
            // 10, and 15 or more uses map 15. For example, with progress 12, only map 10 gets the
            // component.
            if ((mapMaxIdUnlocked >= 4 && mapMaxIdUnlocked < 10 && id == 6)
                || (mapMaxIdUnlocked >= 10 && mapMaxIdUnlocked < 15 && id == 10)
                || (mapMaxIdUnlocked >= 15 && id == 15))
            {
                // The null check stops a second UICenterOnChild being added when SetValue runs
                // again through Reload.
                if ((null == gameObject.GetComponent<UICenterOnChild>()))
                {
                    gameObject.AddComponent<UICenterOnChild>();
                    // NGUI's UICenterOnChild is switched off one second after it is added.
                    CustomInvoke(DisableUICenterOnChild, 1f);
                }
            }
        }

        void DisableUICenterOnChild()
        {
            gameObject.GetComponent<UICenterOnChild>().enabled = false;
        }

        private void ViewLocked()
        {
            lockImage.SetActive(true);
            boxObj.SetActive(false);
            mapno.gameObject.SetActive(false);
        }

        private void ViewUnlocked()
        {
            lockImage.SetActive(false);
            boxObj.SetActive(true);
            ShowStars(starNumber);
            mapno.gameObject.SetActive(true);
        }

        public void OnClick()
        {
            // Recorded before the lock check, so even a click on a locked map updates
            // currentMapPlay.
            UserData.Instance.currentMapPlay = id;
            if (locked)
            {
                SingletonMonoBehaviour<UIRootController>.Instance.warningMap_TurnOn();
                return;
            }
            else
                SingletonMonoBehaviour<UIRootController>.Instance.warningMap_TurnOff();
            // A map that is reachable but short on stars needs a paid unlock or the test switch.
            // Otherwise the click ends here without a sound.
            if (!unlockedByMoney && isRequireStar && !Singleton<TestConfig>.Instance.UnlockAllMaps) return;
            SingletonMonoBehaviour<UISoundManager>.Instance.PlayClick();

            if (Config.Instance.currentMapLevelSelected == id)
            {
                SingletonMonoBehaviour<UIRootController>.Instance.HighLightSelectedMap();
                // On the second click of the same map, the popup opens 0.75 seconds after the
                // highlight call.
                CustomInvoke(ShowMapLevelPopup, 0.75f);
            }
            else
            {
                SingletonMonoBehaviour<UIRootController>.Instance.ShowSelectedMap(parentAnchor);
                Config.Instance.currentMapLevelSelected = id;
            }
        }

        private void ShowMapLevelPopup()
        {
            SingletonMonoBehaviour<UIRootController>.Instance.mapLevelPopupController.Init(id, transform.position);
        }

        private void ShowStars(int starNumber)
        {
            // Only star counts from 0 to the number of sprites are handled; others leave the
            // sprites untouched. For example, 2 of 3 shows the first two sprites and hides the
            // third.
            if (starNumber >= 0 && starNumber <= starSprites.Length)
            {
                for (int i = 0; i < starNumber; i++)
                {
                    starSprites[i].gameObject.SetActive(true);
                }

                for (int i = starNumber; i < starSprites.Length; i++)
                {
                    starSprites[i].gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// In the editor, selecting the node relabels it one-based. For example, id 4 becomes "Map
        /// (5)".
        /// </summary>
        public void OnDrawGizmosSelected()
        {
            mapno.text = (id + 1).ToString();
            gameObject.name = "Map (" + (id + 1) + ")";
        }
    }
}

/*
 * One endless mode map entry. Init reads whether map id is unlocked in UserData; the UnlockAllMaps
 * test switch can override that. It then shows either the unlocked sprite with the start button,
 * or the locked sprite with the lock image. StartEndless opens the shared map level popup for
 * mapId at this button's position. The id field drives the unlock check and logs, while mapId
 * selects the popup content.
 */
namespace WorldMap
{
    using UnityEngine;
    using MyCustom;
    using Data;
    using GALDETRO.Core.PlayerData;
    using GALDETRO.Core;
    using GALDETRO.Core.PlatformSpecific;
	using Middle;

    public class EndlessMapButtonController : ButtonController
    {
        [SerializeField]
        private int id;
        [SerializeField]
        private int mapId;

        [Header("Sprite state")]
        [SerializeField]
        private UISprite sprite;
        [SerializeField]
        private string lockSpriteName = string.Empty;
        [SerializeField]
        private string unlockSpriteName = string.Empty;

        [SerializeField]
        private Vector2 normalSpriteSize;
        [SerializeField]
        private GameObject startButton;
        [SerializeField]
        private GameObject lockImage;

        /// <summary>
        /// Counts as locked until Init has run SetValue.
        /// </summary>
        private bool locked = true;

        public void Init()
        {
            SetValue();
        }

        private void SetValue()
        {
            locked = CheckLockStatus();
            // Applied after the real check, so the test switch always wins.
            if (Singleton<TestConfig>.Instance.UnlockAllMaps)
            {
                locked = false;
            }
            if (locked)
            {
                ViewLocked();
                Debug.Log("Map " + id + " chua an loc !!!!");
            }
            else
            {
                ViewUnlocked();
                Debug.Log("Map " + id + " da an loc !!!!");
            }
        }

        private void ViewUnlocked()
        {
            sprite.spriteName = unlockSpriteName;
            // Both states use the same normalSpriteSize, so only the sprite name and the visible
            // objects differ.
            sprite.SetDimensions((int)normalSpriteSize.x, (int)normalSpriteSize.y);
            startButton.SetActive(true);
            lockImage.SetActive(false);
        }

        private void ViewLocked()
        {
            sprite.spriteName = lockSpriteName;
            sprite.SetDimensions((int)normalSpriteSize.x, (int)normalSpriteSize.y);
            lockImage.SetActive(true);
            startButton.SetActive(false);
        }

        public void StartEndless()
        {
            ShowMapLevelPopup();
        }

        public bool CheckLockStatus()
        {
            // UserData reports unlocked maps, so the result is inverted to mean locked.
            return !UserData.Instance.IsUnlockEndlessMap(id);
        }

        private void ShowMapLevelPopup()
        {
            SingletonMonoBehaviour<UIRootController>.Instance.mapLevelPopupController.Init(mapId, transform.position);
        }
    }
}

/*
 * Runs the map-level popup where the player picks a difficulty, towers and a special weapon before
 * entering a battle. Init restores the difficulty saved for the current save slot, fills in the
 * map name and minimap, opens the popup and greys out the start button. Open then reloads the
 * tower and skill pickers held by the MapLevelGroupManager singleton. The static Instance, set in
 * Awake, is how tower and weapon buttons reach the shared info panel and the selection marker.
 * OnClickStartButton copies the map id, difficulty and chosen tower ids into GameData and asks
 * WorldMapManager to enter the game.
 */
using UnityEngine;
using DG.Tweening;

namespace WorldMap
{
    public class MapLevelPopupController : NGUIPopupController
    {
        /// <summary>
        /// Set by SetValue during Init and copied to GameData.MapID when the start button is
        /// pressed.
        /// </summary>
        public int mapId;

        [SerializeField]
        UILabel txtMapName;

        [SerializeField]
        UISprite miniMap;

        [SerializeField]
        GameObject startButton;

        [SerializeField]
        UILabel startButtonText;

        [SerializeField]
        ToggleGroupController levelGroup;

        /// <summary>
        /// GetSelectedLevel restores this from PlayerPrefs and SetLevel changes it. SelectLevel
        /// passes its integer value as the toggle index, so the enum's numeric order must match the
        /// toggle order in levelGroup.
        /// </summary>
        public BattleLevel battleLevel;

        public WeaponInfomationController weaponInfomationController;



        [SerializeField]
        GameObject selectedImage;

        /// <summary>
        /// Open returns right after base.Open while this is false. OnCloseComplete sets it back to
        /// true and hides the object.
        /// </summary>
        private bool isClosedComplete = true;

        public ConfirmOpenShopPoppupController confirmOpenShopPoppupController;

        private Vector3 startPosition = new Vector3(0f, -1f, 0f);

        const string AllReady = "Done!";

        const string NeedSelectTowers = "Select 8 Towers and 1 Special Weaspon to start!";

        /// <summary>
        /// PlayerPrefs key suffix. It is prefixed with the selected save slot id, so each slot
        /// keeps its own difficulty; slot 2, for example, reads and writes "2KEY_BATTLE_LEVEL".
        /// </summary>
        const string KEY_BATTLE_LEVEL = "KEY_BATTLE_LEVEL";

        /// <summary>
        /// Holds the popup whose Awake ran most recently; a later popup overwrites it, and Close
        /// does not clear it.
        /// </summary>
        private static MapLevelPopupController _instance = null;

        public static MapLevelPopupController Instance
        {
            get
            {
                return _instance;
            }
        }

        void Awake()
        {
            _instance = this;
        }
        
        public void Update()
        {
            if ( 
                SingletonMonoBehaviour<MapLevelGroupManager>.Instance.towerSlectedGroupController.FullSlot() &&
                SingletonMonoBehaviour<MapLevelGroupManager>.Instance.specialWeaponSelectedButtonController.GetSelectedStatus()
                )
            {

            }
            else
            {

            }
        }

        /// <summary>
        /// isOpen comes from the base popup controller, so both pickers are only reloaded while the
        /// popup is showing.
        /// </summary>
        internal void Reload()
        {
            if (isOpen)
            {
                SingletonMonoBehaviour<MapLevelGroupManager>.Instance.selectTowerGroupController.Reload();
                SingletonMonoBehaviour<MapLevelGroupManager>.Instance.selectSkillGroupController.Reload();
            }
        }

        /// <summary>
        /// The difficulty and labels are set before Open so the popup appears already filled.
        /// EnableStartButton(false) runs last and only acts when the button is currently enabled,
        /// greying it and stopping its pulse.
        /// </summary>
        public void Init(int mapId, Vector3 startPosition)
        {
            this.startPosition = startPosition;
            GetSelectedLevel();
            SetValue(mapId);
            Open();
            EnableStartButton(false);
        }


        public void OnClickStartButton()
        {
            Gameplay.GameData.Instance.MapID = this.mapId;
            // Only raises lastMapIdPlayed, so replaying an earlier map keeps the highest id
            // entered.
            if (this.mapId > Middle.UserData.Instance.lastMapIdPlayed)
            {
                Middle.UserData.Instance.lastMapIdPlayed = this.mapId;
            }
            Gameplay.GameData.Instance.BattleLevel = battleLevel;
            WorldMap.WorldMapManager.Current.EnterGame();
            Gameplay.GameData.Instance.towerIdsSelected = SingletonMonoBehaviour<MapLevelGroupManager>.Instance.towerSlectedGroupController.towersIdSelected;

            SingletonMonoBehaviour<UISoundManager>.Instance.PlayConfirm();

            string method = string.Empty;
            // Turns the difficulty into an analytics value; any value outside the three cases
            // falls back to the normal one.
            switch (battleLevel)
            {
                case BattleLevel.Normal:
                    method = KeyAnalytics.VAL_LEVEL_NORMAL;
                    break;
                case BattleLevel.Hard:
                    method = KeyAnalytics.VAL_LEVEL_HARD;
                    break;
                case BattleLevel.Nightmare:
                    method = KeyAnalytics.VAL_LEVEL_NIGHTMARE;
                    break;
                default:
                    method = KeyAnalytics.VAL_LEVEL_NORMAL;
                    break;
            }
        }

        /// <summary>
        /// Takes a toggle index and maps 0, 1 and 2 to the three difficulties. Any other value
        /// leaves battleLevel unchanged but is still saved under the slot's key.
        /// </summary>
        public void SetLevel(int level)
        {
            switch (level)
            {
                case 0:
                    this.battleLevel = BattleLevel.Normal;
                    break;
                case 1:
                    this.battleLevel = BattleLevel.Hard;
                    break;
                case 2:
                    this.battleLevel = BattleLevel.Nightmare;
                    break;
            }
            PlayerPrefs.SetInt(Middle.UserData.Instance.SlotIdSelecting + KEY_BATTLE_LEVEL, level);
        }

        public override void Open()
        {
            // base.Open runs first, even when the early return below is taken.
            base.Open();

            if (!isClosedComplete)
            {
                return;
            }

            gameObject.SetActive(true);

            Reload();
        }

        public override void Close()
        {
            base.Close();

            SingletonMonoBehaviour<UISoundManager>.Instance.PlayClose();
            // Destroys the whole popup rather than hiding it, so showing it again needs a new
            // instance and a fresh Init.
            Destroy(this.gameObject);
        }

        /// <summary>
        /// Comparing against the UIButton's current enabled flag keeps repeated calls with the same
        /// value from restarting or killing the pulse. When enabled, the button is full white and
        /// pulsing. When disabled, it gets a half-transparent sprite, grey text and its normal
        /// scale.
        /// </summary>
        public void EnableStartButton(bool enable)
        {
            if (enable != startButton.GetComponent<UIButton>().enabled)
            {
                startButton.GetComponent<UIButton>().enabled = enable;
                if (enable)
                {
                    startButton.GetComponent<UISprite>().color = Color.white;
                    startButtonText.color = Color.white;
                    PlayAnimationStartButton();
                }
                else
                {
                    startButton.GetComponent<UISprite>().color = new Color(1f, 1f, 1f, 0.5f);
                    startButtonText.color = Color.grey;
                    StopAnimationStartButton();
                }
            }
        }

        /// <summary>
        /// Marks the close as finished so the next Open passes its isClosedComplete check.
        /// </summary>
        void OnCloseComplete()
        {
            isClosedComplete = true;
            this.gameObject.SetActive(false);
        }

        private void GetSelectedLevel()
        {
            // Defaults to 0 (Normal) when the slot has nothing saved. A value other than 0, 1 or 2
            // keeps the current battleLevel; the toggle group is synced in either case.
            int level = PlayerPrefs.GetInt(Middle.UserData.Instance.SlotIdSelecting + KEY_BATTLE_LEVEL, 0);
            switch (level)
            {
                case 0:
                    this.battleLevel = BattleLevel.Normal;
                    break;
                case 1:
                    this.battleLevel = BattleLevel.Hard;
                    break;
                case 2:
                    this.battleLevel = BattleLevel.Nightmare;
                    break;
            }
            SelectLevel();
        }

        void SetValue(int id)
        {
            this.mapId = id;
            string mapName = Parameter.WorldMapParameter.Instance.GetMapInfo(id).name;
            string mapDescription = Parameter.WorldMapParameter.Instance.GetMapInfo(id).description;

            this.txtMapName.text = mapName;
            // The minimap sprite name is built from the id; map 3, for example, uses "mini_map_3".
            this.miniMap.spriteName = "mini_map_" + id;
        }

        void SelectLevel()
        {
            this.levelGroup.SelectedMember((int)this.battleLevel);                
        }


        void PlayAnimationStartButton()
        {
            // After a one-second delay, the label grows to 1.2× over one second and shrinks back,
            // looping with no end (-1 loops, Yoyo).
            this.startButtonText.transform.DOScale(Vector3.one* 1.2f, 1f).SetDelay(1f).SetLoops(-1, DG.Tweening.LoopType.Yoyo);
        }

        void StopAnimationStartButton()
        {
            // Kills the looping tween and resets the scale so the label is not left mid-pulse.
            this.startButtonText.transform.DOKill();
            this.startButtonText.transform.localScale = Vector3.one;
        }

        /// <summary>
        /// Tower buttons pass their own world position here when clicked, which moves the highlight
        /// marker onto them.
        /// </summary>
        public void ShowSelectedImage(Vector3 pos)
        {
            this.selectedImage.transform.position = pos;
        }
    }
}

// The host's WorldMap scene: the objects that scene file would hold, and the prefabs they load.
using System.Collections.Generic;
using System.Linq;
using Middle;
using Parameter;
using UnityEngine;
using WorldMap;
using B = Host.Build;

namespace Host
{
    /// <summary>
    /// Builds the WorldMap scene in code. Register hands Engine a factory for each menu and popup,
    /// keyed by a Resources path under the shared prefix. Build then creates the scene tree and
    /// passes those prefabs to UIRootController through Load, using the same paths. The helpers at
    /// the end (Button, Label, Sprite, Tutorial) add one NGUI component to a new child node; they
    /// are internal so other host parts can reuse them.
    /// </summary>
    public static class WorldMapScene
    {
        /// <summary>
        /// Prefix shared by every RegisterAsset key in Register and every Load in Build, so both
        /// sides name the same asset; for example "WorldMap/" + "MapLevel".
        /// </summary>
        const string Prefabs = "WorldMap/";

        /// <summary>Registers the prefabs and assets this part loads through Resources.</summary>
        public static void Register()
        {
            // The upgrades wiki registers its own assets alongside this scene's; its objects are
            // added by UpgradesWikiHost.Build, which Build calls with the UI root as its last
            // step.
            UpgradesWikiHost.Register();
            // The factories here are passed as method groups, so each registered path builds its
            // object with the matching static method further down.
            Engine.RegisterAsset(Prefabs + "MainMenu", MainMenu);
            Engine.RegisterAsset(Prefabs + "EndlessMenu", EndlessMenu);
            Engine.RegisterAsset(Prefabs + "LeaderboardSelect", LeaderboardSelect);
            Engine.RegisterAsset(Prefabs + "MapLevel", MapLevel);
            Engine.RegisterAsset(Prefabs + "SettingPopup", SettingPopup);
            // Popup<T> gives the help popup its text label and a Close button bound to the
            // controller's Close method.
            Engine.RegisterAsset(Prefabs + "HelpPopup", () => Popup<HelpPopupController>("HelpPopup", "Tap a map, pick a difficulty, towers and a weapon, then start."));
            Engine.RegisterAsset(Prefabs + "Missions", () =>
            {
                // The mission popup starts from the shared popup layout and then gets its mission
                // content from ServicesHost under the same root.
                GameObject missions = Popup<MissionPopupController>("Missions", "Missions");
                ServicesHost.Missions(missions.transform);
                return missions;
            });
            Engine.RegisterAsset(Prefabs + "AskRatePopup", () =>
            {
                // Its three buttons all target this one controller and name its methods as
                // strings, so each string must match a method on AskRatePopupController.
                GameObject go = Popup<AskRatePopupController>("AskRatePopup", "Enjoying the game? Rate it!");
                AskRatePopupController c = go.GetComponent<AskRatePopupController>();
                Button(go.transform, "Rate", c, "OnClickRateButton");
                Button(go.transform, "Later", c, "OnClickRemindLateButton");
                Button(go.transform, "No", c, "OnClickNoButton");
                return go;
            });
        }

        /// <summary>Creates the scene's objects (runs before any Awake of the scene).</summary>
        public static void Build()
        {
            // The manager sits at the scene root, not under UIRoot.
            B.Node("WorldMapManager", null, true, typeof(WorldMapManager));
            // Every UI object below hangs from this root. UIRootController is added to it only at
            // the end, once all the parts it references exist.
            Transform root = B.Node("UIRoot").transform;

            Transform backgrounds = B.Node("Backgrounds", root).transform;
            // Theme creates three named children of Backgrounds, and each one fills one field of
            // the BackgroundThemeManager.
            B.Add<BackgroundThemeManager>(backgrounds.gameObject, "spaceMainMenu", Theme(backgrounds, "SpaceMainMenu"),
                "spaceEndless", Theme(backgrounds, "SpaceEndless"), "spaceWorldMap", Theme(backgrounds, "SpaceWorldMap"));

            // ViewMap groups the map list, the selected-map frame, the warning, the back button,
            // the unlock-all helper and the map tutorial.
            GameObject viewMap = B.Node("ViewMap", root, false);
            GameObject maps = B.Node("Maps", viewMap.transform, true, typeof(UIPanel), typeof(UIScrollView));
            List<MapButtonController> mapButtons = new List<MapButtonController>();
            List<TheemController> themes = new List<TheemController>();
            // Four themes, each with a Locked child that holds a text and an Unlock button and an
            // Open child used as the active image. Map ids run 0–9 under theme 0 and 10–19 under
            // theme 1, so mapButtons ends with 20 entries whose list index equals the map id.
            for (int theme = 0; theme < 4; theme++)
            {
                GameObject t = B.Node("Theme" + theme, maps.transform);
                GameObject inactive = B.Node("Locked", t.transform);
                Label(inactive.transform, "Text", "Buy this theme in the shop");
                TheemController themeController = B.Add<TheemController>(t, "activeImage", B.Node("Open", t.transform), "inactiveImage", inactive, "mapThemeId", theme);
                Button(inactive.transform, "Unlock", themeController, "AskToUnlockMapTheme");
                themes.Add(themeController);
                // Theme 0 holds the first area's maps and theme 1 the second's; themes 2 and 3 have none yet.
                for (int id = theme * 10; theme < 2 && id < theme * 10 + 10; id++) mapButtons.Add(MapButton(t.transform, id));
            }
            // The scene holds both lists: a theme bought in the shop is shown before the hidden map list has started.
            B.Add<MapsGroupController>(maps, "listTheems", themes, "listMapsButton", new List<MapButtonController>(mapButtons));
            // The TweenAlpha on the selected-map frame is added disabled, so it does not play
            // until something enables it.
            GameObject selectedMap = Sprite(viewMap.transform, "SelectedMap", "map_selected").gameObject;
            selectedMap.AddComponent<TweenAlpha>().enabled = false;
            // Warning shown when a map cannot be played yet; its text tells the player to finish
            // the previous mission.
            GameObject warning = B.Node("Warning", viewMap.transform, false);
            Label(warning.transform, "Text", "Finish the previous mission first");
            GameObject back = B.Node("Back", viewMap.transform);
            // The BackButtonController sits on the same node as its UIButton, so the click calls
            // BackToMainMenu on itself.
            Button(back, B.Add<BackButtonController>(back), "BackToMainMenu");
            // UnlockAllMaps and UIRootController receive the mapButtons list itself, while
            // MapsGroupController was given its own copy.
            B.Add<UnlockAllMaps>(B.Node("UnlockAllMaps", viewMap.transform), "maps", mapButtons);
            // The first map's click passes the tutorial that points at it.
            Button(mapButtons[0].gameObject, Tutorial<TutorialSelectMap>(viewMap.transform, "TutorialSelectMap", "Tap a mission to play"), "PassTutorial");

            // The star count starts as an empty label, and StarsCountController is added on that
            // same node.
            GameObject stars = Label(root, "StarCount", "").gameObject;
            stars.AddComponent<StarsCountController>();
            GameObject gems = B.Node("GemCount", root);
            // GemNumberController gets the label of its Text child as gemText.
            B.Add<GemNumberController>(gems, "gemText", Label(gems.transform, "Text", ""));
            // The Settings and Missions nodes get their controllers only through the type list; no
            // UIButton is added to them here.
            B.Node("Settings", root, true, typeof(SettingButtonController));
            B.Node("Missions", root, true, typeof(MissionButtonController));

            // Popups and menus are passed as prefabs loaded by name, so each name must be one
            // registered in Register; for example "maplevel" receives the asset at
            // "WorldMap/MapLevel". Scene objects are passed directly.
            B.Add<UIRootController>(root.gameObject,
                "backgroundThemeManager", backgrounds.GetComponent<BackgroundThemeManager>(),
                "maplevel", Load("MapLevel"), "settingPopup", Load("SettingPopup"), "askRatePopup", Load("AskRatePopup"),
                "mainMenu", Load("MainMenu"), "endlessMenu", Load("EndlessMenu"), "leaderboardSelect", Load("LeaderboardSelect"),
                "helpPopup", Load("HelpPopup"), "panelMission", Load("Missions"),
                "selectedMap", selectedMap, "viewMap", viewMap, "warningMap", warning, "startcount", stars, "diamondCount", gems,
                "mapsGroupController", maps.GetComponent<MapsGroupController>(), "listMapButton", mapButtons);
            // Runs last, after UIRootController is in place on the root.
            UpgradesWikiHost.Build(root);
        }

        /// <summary>
        /// Loads a GameObject by the shared prefix plus a name; Load("Missions") reads
        /// "WorldMap/Missions".
        /// </summary>
        static GameObject Load(string name) { return Resources.Load<GameObject>(Prefabs + name); }

        static BackgroundThemeController Theme(Transform parent, string name)
        {
            // Creates the theme node with a BackgroundThemeController already on it and returns
            // that component to fill a manager field.
            return B.Node(name, parent, false, typeof(BackgroundThemeController)).GetComponent<BackgroundThemeController>();
        }

        /// <summary>A map button as the editor names it: lock, star box, number and the anchor the highlight frame sits on.</summary>
        static MapButtonController MapButton(Transform parent, int id)
        {
            // Names follow the 1-based number: id 0 gives "Map (1)". X is 150 per id within the
            // theme node, so id 19 sits at 2850.
            GameObject go = B.Node("Map (" + (id + 1) + ")", parent);
            go.transform.localPosition = new Vector3(150f * id, 0f, 0f);
            GameObject box = B.Node("Box", go.transform);
            // Five star sprites, Star1 to Star5, under the Box child, passed together as
            // starSprites.
            UISprite[] stars = Enumerable.Range(1, 5).Select(i => Sprite(box.transform, "Star" + i, "star")).ToArray();
            // The shown number is id + 1, matching the node name, while the controller's id stays
            // 0-based.
            return B.Add<MapButtonController>(go, "id", id, "lockImage", Sprite(go.transform, "Lock", "lock").gameObject, "boxObj", box,
                "starSprites", stars, "mapno", Label(go.transform, "No", (id + 1).ToString()), "parentAnchor", B.Node("Anchor", go.transform).transform);
        }

        static GameObject MainMenu()
        {
            GameObject go = B.Node("MainMenu", null, false);
            // The menu controller is added before its buttons because each button's click targets
            // it by method name.
            MainMenuController menu = B.Add<MainMenuController>(go);
            Button(go.transform, "Campaign", menu, "onClick_Campaign");
            Button(go.transform, "Endless", menu, "onClick_Endless");
            B.Node("Rate", go.transform, true, typeof(RateButtonController));
            B.Node("Facebook", go.transform, true, typeof(FacebookButtonController));
            GameObject back = B.Node("Back", go.transform);
            // This back button calls BackToStartScreen, unlike the map view's, which returns to
            // the main menu.
            Button(back, B.Add<BackButtonController>(back), "BackToStartScreen");
            return go;
        }

        static GameObject EndlessMenu()
        {
            GameObject go = B.Node("EndlessMenu", null, false);
            // Added without fields because its button list is filled only after the loop below
            // builds the buttons.
            EndlessMenuController menu = go.AddComponent<EndlessMenuController>();
            List<EndlessMapButtonController> buttons = new List<EndlessMapButtonController>();
            // Two endless maps. Their mapId is 20 + id, which gives 20 and 21, right after the
            // campaign ids 0–19. For id 0 the sprite names are "endless_1_lock" and "endless_1".
            foreach (int id in new[] { 0, 1 })
            {
                GameObject b = B.Node("Endless" + (id + 1), go.transform);
                GameObject start = B.Node("Start", b.transform);
                buttons.Add(B.Add<EndlessMapButtonController>(b, "id", id, "mapId", 20 + id, "sprite", b.AddComponent<UISprite>(),
                    "lockSpriteName", "endless_" + (id + 1) + "_lock", "unlockSpriteName", "endless_" + (id + 1), "normalSpriteSize", new Vector2(400f, 300f),
                    "startButton", start, "lockImage", Sprite(b.transform, "Lock", "lock").gameObject));
                // buttons[id] is the button just added, because ids 0 and 1 are added in order.
                Button(start, buttons[id], "StartEndless");
            }
            // The endless menu's field is set once both buttons exist.
            B.Set(menu, "endlessMapButtonControllers", buttons);
            Button(go.transform, "Back", menu, "BackToMainMenu");
            Button(go.transform, "Leaderboard", menu, "OpenLeaderboardSelect");
            return go;
        }

        static GameObject LeaderboardSelect()
        {
            GameObject go = B.Node("LeaderboardSelect", null, false);
            // The scroll area holds one Mission node per endless map, each with three difficulty
            // labels.
            GameObject scroll = B.Node("Scroll", go.transform, true, typeof(UIPanel), typeof(UIScrollView));
            // A board per endless mission and difficulty, under the ids the endless result posts to (GameData.GetLeaderboardID).
            for (int i = 1; i <= 2; i++)
            {
                GameObject mission = B.Node("Mission" + i, scroll.transform);
                foreach (string level in new[] { "Normal", "Hard", "Nightmare" })
                    B.Add<ButtonLeaderBoardController>(Label(mission.transform, level, level.ToUpper()).gameObject,
                        "leaderboardID", "leaderboard_" + level.ToLower() + (i == 2 ? "_2" : ""));
            }
            // The background sprite starts with an empty name, and the two endless background
            // names are passed as plain strings. The scroll view is given an x range from -12 to
            // 0.
            LeaderboardSelectPopupController popup = B.Add<LeaderboardSelectPopupController>(go, "scrollView", scroll.GetComponent<UIScrollView>(),
                "background", Sprite(go.transform, "Background", ""), "endlessBG1", "endlessBG1", "endlessBG2", "endlessBG2",
                "missionName", Label(go.transform, "MissionName", ""), "scrollviewMinX", -12f, "scrollviewMaxX", 0f);
            Button(go.transform, "Close", popup, "Close");
            return go;
        }

        /// <summary>The map-level popup: name, mini map, difficulty buttons and slider, start button, the loadout (towers, their slots, special weapons and
        /// their slot, the debug unlock button), the info panel and the tower tutorial.</summary>
        static GameObject MapLevel()
        {
            GameObject go = B.Node("MapLevel", null, false);
            // The popup controller is added first so that the Close and Start buttons can target
            // it.
            MapLevelPopupController popup = go.AddComponent<MapLevelPopupController>();
            Button(go.transform, "Close", popup, "Close");
            // The Start button is kept because the tower tutorial and the popup's startButton
            // field both use it.
            UIButton start = Button(go.transform, "Start", popup, "OnClickStartButton");
            start.gameObject.AddComponent<UISprite>().spriteName = "button_start";

            GameObject levels = B.Node("Levels", go.transform);
            ToggleGroupController group = levels.AddComponent<ToggleGroupController>();
            BattleLevelChooseController chooser = levels.AddComponent<BattleLevelChooseController>();
            string[] names = { "Normal", "Hard", "Nightmare" };
            // Three toggles, where index 0 is Normal, 1 is Hard and 2 is Nightmare. Selecting one
            // passes i to the popup's SetLevel and to the chooser's SetSliderForlowButtonGroup.
            // The click itself calls Selected on the toggle member.
            for (int i = 0; i < 3; i++)
            {
                GameObject level = Label(levels.transform, names[i], names[i]).gameObject;
                ToggleMemberController member = level.AddComponent<ToggleMemberController>();
                member.onSelected.Add(new EventDelegate(popup, "SetLevel", i));
                member.onSelected.Add(new EventDelegate(chooser, "SetSliderForlowButtonGroup", i));
                Button(level, member, "Selected");
                group.listMember.Add(member);
            }
            // The slider bar is 300 wide and starts at 0.3. Its changes call
            // SetButtonForlowSlider, and the chooser also gets the toggle group, so slider and
            // buttons are linked in both directions.
            UISprite bar = Sprite(levels.transform, "Slider", "slider_bar");
            bar.width = 300;
            UISlider slider = bar.gameObject.AddComponent<UISlider>();
            slider.value = 0.3f;
            slider.onChange.Add(new EventDelegate(chooser, "SetButtonForlowSlider"));
            B.Set(chooser, "buttonsGroup", group, "slider", slider);

            // Shop confirmation whose Yes and No buttons call its own controller.
            GameObject confirm = B.Node("ConfirmShop", go.transform, false);
            ConfirmOpenShopPoppupController confirmShop = confirm.AddComponent<ConfirmOpenShopPoppupController>();
            Button(confirm.transform, "Yes", confirmShop, "OnClickYesButton");
            Button(confirm.transform, "No", confirmShop, "OnClickNoButton");

            GameObject loadout = B.Node("Loadout", go.transform);
            GameObject slots = B.Node("Slots", loadout.transform);
            List<GameObject> slotList = new List<GameObject>();
            // Eight tower slots with ids 0–7. Each has Selected, Empty and Lock sprites and an
            // air-attack icon.
            for (int i = 0; i < 8; i++)
            {
                GameObject slot = B.Node("Slot" + (i + 1), slots.transform);
                B.Add<TowerSelectedButtonController>(slot, "id", i, "selectedImage", Sprite(slot.transform, "Selected", "slot_selected").gameObject,
                    "nonSelectedImage", Sprite(slot.transform, "Empty", "slot_empty").gameObject, "lockImage", Sprite(slot.transform, "Lock", "lock").gameObject,
                    "attackAirIcon", Sprite(slot.transform, "Air", "air_icon"));
                // The Air sprite is found by the name it was just created under and is hidden.
                slot.transform.Find("Air").gameObject.SetActive(false);
                slotList.Add(slot);
            }
            // One button per base tower of the tower table, and one per special weapon.
            GameObject towers = B.Node("Towers", loadout.transform);
            List<GameObject> towerList = new List<GameObject>();
            // The number of tower buttons comes from TowerParameter, and each node takes the
            // tower's name. X is 100 per id, and the icon is "tower_icon_" + (id + 1), so id 0
            // uses "tower_icon_1".
            for (int id = 0; id < TowerParameter.Instance.GetNumberOfTower(); id++)
            {
                GameObject tower = B.Node(TowerParameter.Instance.GetTowerName(id), towers.transform, true, typeof(UISprite));
                tower.transform.localPosition = new Vector3(100f * id, -200f, 0f);
                B.Add<SelectTowerButtonController>(tower, "towerIcon", Sprite(tower.transform, "Icon", "tower_icon_" + (id + 1)), "lockIcon", Sprite(tower.transform, "Lock", "lock"),
                    "airIcon", Sprite(tower.transform, "Air", "air_icon"), "towerPrice", Label(tower.transform, "Price", ""));
                towerList.Add(tower);
            }
            GameObject weapons = B.Node("Weapons", loadout.transform, true, typeof(UIPanel));
            List<GameObject> weaponList = new List<GameObject>();
            // One button per SpecialWeaponType value. Its id is the enum's integer value, its y
            // offset is -100 times that value, and its icon is "weapon_icon_" + the value.
            foreach (Gameplay.SpecialWeaponType type in System.Enum.GetValues(typeof(Gameplay.SpecialWeaponType)))
            {
                GameObject weapon = B.Node(type.ToString(), weapons.transform);
                weapon.transform.localPosition = new Vector3(0f, -100f * (int)type, 0f);
                B.Add<SelectWeaponButtonController>(weapon, "id", (int)type, "icon", Sprite(weapon.transform, "Icon", "weapon_icon_" + (int)type).gameObject,
                    "coolDownTime", Label(weapon.transform, "Cooldown", "").gameObject, "lockIcon", Sprite(weapon.transform, "Lock", "lock").gameObject);
                weaponList.Add(weapon);
            }
            GameObject special = B.Node("Special", loadout.transform);
            // B.Add returns the component it added, so each group controller is created on its
            // node and passed straight into the manager's fields. The selected-tower id list
            // starts empty.
            B.Add<MapLevelGroupManager>(loadout,
                "selectTowerGroupController", B.Add<SelectTowerGroupController>(towers, "listMemebers", towerList),
                "towerSlectedGroupController", B.Add<TowerSlectedGroupController>(slots, "listMemebers", slotList, "towersIdSelected", new List<int>()),
                "selectSkillGroupController", B.Add<SelectSkillGroupController>(weapons, "scrollView", weapons.AddComponent<UIScrollView>(), "listMemebers", weaponList),
                "specialWeaponSelectedButtonController", B.Add<SpecialWeaponSelectedButtonController>(special,
                    "selectedImage", Sprite(special.transform, "Selected", "slot_selected").gameObject, "nonSelectedImage", Sprite(special.transform, "Empty", "slot_empty").gameObject));
            // The special-weapon slot starts showing its Empty image, with Selected hidden.
            special.transform.Find("Selected").gameObject.SetActive(false);
            // UnlockAllTower receives the SelectTowerButtonController of each tower button, in
            // tower id order.
            B.Add<UnlockAllTower>(B.Node("UnlockAllTowers", loadout.transform), "towers", towerList.Select(t => t.GetComponent<SelectTowerButtonController>()).ToList());

            GameObject info = B.Node("Info", go.transform);
            // The info panel's thumbnail, name and description start empty.
            WeaponInfomationController infoPanel = B.Add<WeaponInfomationController>(info, "thumbnailSprite", Sprite(info.transform, "Thumbnail", ""),
                "weaponNameLable", Label(info.transform, "Name", ""), "descriptionLabel", Label(info.transform, "Description", ""));
            // The tutorial delegate is added to Start's onClick after OnClickStartButton, so
            // pressing Start also passes the tower tutorial.
            start.onClick.Add(new EventDelegate(Tutorial<TutorialSelectTowers>(go.transform, "TutorialSelectTowers", "Pick towers and a special weapon, then press Start"), "PassTutorial"));

            // The popup's remaining fields are filled only now, once the level group, the info
            // panel and the shop confirmation exist.
            B.Set(popup, "txtMapName", Label(go.transform, "Name", ""), "miniMap", Sprite(go.transform, "MiniMap", ""),
                "startButton", start.gameObject, "startButtonText", Label(start.transform, "Text", "START"), "levelGroup", group, "weaponInfomationController", infoPanel,
                "selectedImage", Sprite(go.transform, "SelectedImage", "frame_selected").gameObject, "confirmOpenShopPoppupController", confirmShop);
            return go;
        }

        static GameObject SettingPopup()
        {
            GameObject go = B.Node("SettingPopup", null, false);
            SettingPopupController popup = go.AddComponent<SettingPopupController>();
            // Each setting controller keeps its status sprite in a differently named field, so the
            // field name is passed in.
            Setting<MusicButtonController>(go.transform, "Music", "musicStatus");
            Setting<SoundButtonController>(go.transform, "Sound", "soundStatus");
            Setting<VibrateButtonController>(go.transform, "Vibrate", "vibrateStatus");
            // Help opens through the settings controller's openHelpPanel method.
            Button(go.transform, "Help", popup, "openHelpPanel");
            return go;
        }

        /// <summary>
        /// Adds a node with the status sprite on the node itself and a child label whose text is
        /// the setting's name, and gives both to T.
        /// </summary>
        static void Setting<T>(Transform parent, string name, string statusField) where T : Component
        {
            GameObject go = B.Node(name, parent);
            B.Add<T>(go, statusField, go.AddComponent<UISprite>(), "textStatus", Label(go.transform, "Label", name));
        }

        /// <summary>A popup root with its text and a close button.</summary>
        static GameObject Popup<T>(string name, string text) where T : NGUIPopupController
        {
            // The root is created with false as the activity argument; its controller is added
            // before the Close button that targets it.
            GameObject go = B.Node(name, null, false);
            T popup = go.AddComponent<T>();
            Label(go.transform, "Text", text);
            Button(go.transform, "Close", popup, "Close");
            return go;
        }

        /// <summary>A tutorial step with its hand and bubble, shown while the step is not passed yet.</summary>
        internal static T Tutorial<T>(Transform parent, string name, string text) where T : TutorialUnit
        {
            // The hand sprite carries the bubble label as a child and becomes tutorialObject, so
            // the step's visible part is the hand and its bubble.
            GameObject go = B.Node(name, parent);
            GameObject hand = Sprite(go.transform, "Hand", "tutorial_hand").gameObject;
            Label(hand.transform, "Bubble", text);
            return B.Add<T>(go, "tutorialObject", hand);
        }

        internal static UIButton Button(Transform parent, string name, MonoBehaviour target, string method)
        {
            // Creates a child node with the given name and then wires it like any existing object.
            return Button(B.Node(name, parent), target, method);
        }

        /// <summary>An NGUI button whose click runs the method, as wired in the editor.</summary>
        internal static UIButton Button(GameObject go, MonoBehaviour target, string method)
        {
            UIButton button = go.AddComponent<UIButton>();
            // Each call adds one more delegate, so the same node can collect several click
            // handlers, as the Start button does.
            button.onClick.Add(new EventDelegate(target, method));
            return button;
        }

        internal static UILabel Label(Transform parent, string name, string text)
        {
            // The text is set right after the label is added; the star count and similar labels
            // pass an empty string here.
            UILabel label = B.Node(name, parent).AddComponent<UILabel>();
            label.text = text;
            return label;
        }

        internal static UISprite Sprite(Transform parent, string name, string spriteName)
        {
            // An empty spriteName leaves the sprite blank; several popups pass one for fields such
            // as the mini map.
            UISprite sprite = B.Node(name, parent).AddComponent<UISprite>();
            sprite.spriteName = spriteName;
            return sprite;
        }
    }
}

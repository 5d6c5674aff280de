// The host's MainMenu scene: the objects that scene file would hold, and the prefabs they load.
using MainMenu;
using UnityEngine;
using UnityEngine.UI;
using static Host.Build;

namespace Host
{
    /// <summary>
    /// Builds the title scene in code, and registers the quit popup and the sound assets that scene
    /// loads by path. Register must run before Build, because Build loads the quit popup prefab
    /// through Resources. Calls wired with a method name run in the order they are added.
    /// </summary>
    public static class MainMenuScene
    {
        const string QuitPopupPath = "Prefabs/QuitGamePopup";

        /// <summary>Registers the prefabs and assets this part loads through Resources.</summary>
        public static void Register()
        {
            // The menu music is a single 120-second looping clip, registered under the name the
            // game itself asks for.
            Engine.RegisterAsset(GeneralVariable.PrefabName.Instance.GetMenuBackgroundMusicPrefabName(), () => Sound("MenuBackgroundMusic", 120f, true));
            // Each sound is registered under "AudioSources/" plus its path, and its object and
            // clip take the part after the first slash. For example, "UI/sfx_ui_click" gives
            // "sfx_ui_click", a 0.5-second clip that does not loop. Each loop pass has its own
            // name variable, so each factory keeps its own name.
            foreach (string name in new[] { "UI/sfx_ui_click", "UI/sfx_ui_back", "UI/sfx_ui_popup_open", "UI/sfx_ui_popup_close", "UI/sfx_ui_victory",
                "UI/sfx_ui_defeat", "UI/sfx_ui_buy", "UI/sfx_ui_confirm", "UI/sfx_tower_sell", "Tower/sfx_tower_denied" })
                Engine.RegisterAsset("AudioSources/" + name, () => Sound(name.Substring(name.IndexOf('/') + 1), 0.5f, false));
            // The popup's Yes and No buttons call its own QuitGamePopupController by method name,
            // so that controller must exist before the buttons are wired.
            Engine.RegisterAsset(QuitPopupPath, () =>
            {
                GameObject popup = Ui("QuitGamePopup", null);
                MainMenu.QuitGamePopupController controller = popup.AddComponent<MainMenu.QuitGamePopupController>();
                Label("Text", popup.transform, "Do you want to quit the game?");
                MakeButton("Yes", popup.transform, "YES", (controller, "OnClickYesButton"));
                MakeButton("No", popup.transform, "NO", (controller, "OnClickNoButton"));
                return popup;
            });
        }

        /// <summary>Creates the scene's objects (runs before any Awake of the scene).</summary>
        public static void Build()
        {
            // The loading screen is built first, ahead of the menu's own objects.
            LoadingScreen();
            // Written as Host.Build because inside this class the bare name Build refers to this
            // class's own Build method.
            GameObject menu = Host.Build.Node("MainMenu");
            GameObject canvas = Ui("Canvas", null, typeof(Canvas));
            Transform c = canvas.transform;

            GameObject startScreen = Ui("StartScreen", c);
            Label("Title", startScreen.transform, "TOWER DEFENSE");
            GameObject start = MakeButton("Start", startScreen.transform, "START");
            // The start button's controller gets the caption Text that MakeButton placed under the
            // button.
            StartButtonController startButton = Host.Build.Add<StartButtonController>(start, "text", start.GetComponentInChildren<Text>());
            GameObject load = MakeButton("LoadGame", startScreen.transform, "LOAD GAME");
            GameObject credits = MakeButton("Credits", startScreen.transform, "CREDITS");
            GameObject fanPage = MakeButton("FanPage", startScreen.transform, "FAN PAGE");
            GameObject quit = MakeButton("Quit", startScreen.transform, "QUIT");
            GameObject test = MakeButton("Test", startScreen.transform, "TEST");

            // The music button holds an On image and an Off image, and MusicButtonController
            // receives both.
            GameObject music = Ui("Music", c, typeof(Button));
            GameObject on = Ui("On", music.transform, typeof(Image));
            GameObject off = Ui("Off", music.transform, typeof(Image));
            on.GetComponent<Image>().sprite = new Sprite("button_music");
            off.GetComponent<Image>().sprite = new Sprite("button_music_off");
            Host.Build.Add<MusicButtonController>(music, "imageMusicOn", on, "imageMusicOff", off);

            // SlotGroup also hands back the back button's controller, which the load and back
            // wiring below needs.
            SlotGroupController slots = SlotGroup(c, out BackToStartButtonController back);

            // The credits and its background start hidden, and MainMenuManager turns them on.
            GameObject creditBG = Ui("CreditBG", c, typeof(Image));
            creditBG.SetActive(false);
            GameObject credit = Ui("Credit", c);
            Label("Text", credit.transform, "A tower defense game.\nThanks for playing!");
            credit.SetActive(false);

            GameObject quitPanel = Ui("QuitPanel", c);
            PanelQuitGamePopupController panel = quitPanel.AddComponent<PanelQuitGamePopupController>();
            Label("Text", quitPanel.transform, "Do you want to quit the game?");
            MakeButton("Yes", quitPanel.transform, "YES", (panel, "OnClickYesButton"));
            MakeButton("No", quitPanel.transform, "NO", (panel, "OnClickNoButton"));
            quitPanel.SetActive(false);

            TestConfigMono testPanel = TestPanel(c);

            MainMenuManager manager = Host.Build.Add<MainMenuManager>(menu, "StartScreen", startScreen, "Credit", credit, "CreditBG", creditBG);
            // The CanvasController receives the quit popup prefab registered under QuitPopupPath
            // in Register.
            Host.Build.Add<CanvasController>(canvas, "startButtonController", startButton, "quitgamePopup", Resources.Load<GameObject>(QuitPopupPath));
            // Pressing Load Game opens the slot list, hides the start screen, then shows the back
            // button, in that order.
            Wire(load, (slots, "Open"), (manager, "StartScreen_TurnOff"), (back, "Show"));
            // The back button undoes the load step: it closes the slots and turns the start screen
            // back on.
            Wire(back.gameObject, (slots, "Close"), (manager, "StartScreen_TurnOn"));
            Wire(credits, (manager, "Credit_TurnOn"));
            // The credits' Close button is made only here, because it needs the manager, which
            // exists only from the line above.
            MakeButton("Close", credit.transform, "CLOSE", (manager, "Credit_TurnOff"));
            Wire(fanPage, (manager, "goFanpage"));
            // Quit does not close at once. It opens the confirmation panel, whose Yes and No
            // buttons decide.
            Wire(quit, (panel, "Open"));
            Wire(test, (testPanel, "Open"));
        }

        /// <summary>The loading screen (kept across scenes by its own Awake): trapdoors that close over the screen.</summary>
        static void LoadingScreen()
        {
            // The trapdoors rest open at y = ±720 and start inactive. Loading receives both
            // resting points, plus the closed points at y = ±180, where the halves meet over the
            // screen.
            GameObject loading = Ui("Loading", null, typeof(Canvas));
            Image top = Ui("Top", loading.transform, typeof(Image)).GetComponent<Image>();
            Image bot = Ui("Bot", loading.transform, typeof(Image)).GetComponent<Image>();
            Vector3 topOpen = new Vector3(0, 720, 0), botOpen = new Vector3(0, -720, 0);
            top.transform.localPosition = topOpen;
            bot.transform.localPosition = botOpen;
            top.gameObject.SetActive(false);
            bot.gameObject.SetActive(false);
            Host.Build.Add<Loading>(loading, "loadingType", Loading.LoadingType.Trapdoor, "trapdoorTop", top, "trapdoorBot", bot,
                "trapdoorTopOpenPos", topOpen, "trapdoorTopClosePos", new Vector3(0, 180, 0),
                "trapdoorBotOpenPos", botOpen, "trapdoorBotClosePos", new Vector3(0, -180, 0));
        }

        /// <summary>The slot list: one slot (the group clones it for the other slots) and the back button.
        /// The slot's components come before the group's, so the slot starts before the group hides itself.</summary>
        static SlotGroupController SlotGroup(Transform c, out BackToStartButtonController back)
        {
            GameObject group = Ui("SlotGroup", c);
            // This single slot serves as the template, and the rows in the slot list come from it.
            GameObject slot = Ui("Slot", group.transform);
            GameObject normal = Ui("Normal", slot.transform);
            Text name = Label("Name", normal.transform, "");
            Text top = Label("Top", normal.transform, "");
            Text bottom = Label("Bottom", normal.transform, "");
            Image chooseOn = Ui("ChooseOn", normal.transform, typeof(Image)).GetComponent<Image>();
            Image chooseOff = Ui("ChooseOff", normal.transform, typeof(Image)).GetComponent<Image>();
            GameObject stars = Ui("Stars", normal.transform);
            Text count = Label("Count", stars.transform, "");
            GameObject choose = MakeButton("Choose", normal.transform, "PLAY");
            GameObject delete = MakeButton("Delete", slot.transform, "DELETE");
            GameObject confirm = Ui("Confirm", slot.transform);
            Label("Text", confirm.transform, "Delete this slot?");
            GameObject yes = MakeButton("Yes", confirm.transform, "YES");
            GameObject no = MakeButton("No", confirm.transform, "NO");
            // The delete confirmation starts hidden, and the slot's controller receives it as its
            // delete group.
            confirm.SetActive(false);
            // SlotController is added here, before the SlotGroupController at the end of this
            // method, to keep the order of components given above.
            SlotController controller = Host.Build.Add<SlotController>(slot, "deleteButton", delete.GetComponent<Button>(), "slotName", name,
                "slotMessageTop", top, "chooseImageActive", chooseOn, "chooseImageDeactive", chooseOff, "slotMessageBottom", bottom,
                "starGroup", stars, "slotStarsCount", count, "groupNomal", normal, "groupDelete", confirm);
            Wire(choose, (controller, "OnClickButtonChoose"));
            Wire(delete, (controller, "DeleteSlot"));
            Wire(yes, (controller, "YesDeleteSlot"));
            Wire(no, (controller, "NoDeleteSlot"));
            // The back button is not wired here. Build wires it once the manager exists.
            GameObject backButton = MakeButton("Back", group.transform, "BACK");
            backButton.AddComponent<MainMenu.AnimationController>();
            back = backButton.AddComponent<BackToStartButtonController>();
            return Host.Build.Add<SlotGroupController>(group, "slotController", controller);
        }

        /// <summary>The developer settings panel, hidden until its button opens it.</summary>
        static TestConfigMono TestPanel(Transform c)
        {
            GameObject panel = Ui("TestPanel", c);
            Transform p = panel.transform;
            // This toggle is kept in a variable because its change listener needs the
            // TestConfigMono, which in turn needs the toggle. So the listener is added only after
            // the component exists.
            Toggle ulti2 = MakeToggle("UnlockUlti2", p);
            // Slider ranges: towers that can be bought run 1 to 6, the highest unlocked map id 0
            // to 19, and the wave count and enemies per wave 0 to 30 each.
            TestConfigMono test = Host.Build.Add<TestConfigMono>(panel,
                "sliderNumberTowerCanBuy", MakeSlider("NumberTowerCanBuy", p, 1, 6), "toggleUnlockUlti2", ulti2,
                "toggleUnlockAllTower", MakeToggle("UnlockAllTower", p), "toggleUnlockAllWeapon", MakeToggle("UnlockAllWeapon", p),
                "sliderMaxMapIdUnlocked", MakeSlider("MaxMapIdUnlocked", p, 0, 19), "toggleUnlockAllMap", MakeToggle("UnlockAllMap", p),
                "toggleDisableAutowaving", MakeToggle("DisableAutowaving", p), "toggleInfiniteHealth", MakeToggle("InfiniteHealth", p),
                "toggleImmortalEnemy", MakeToggle("ImmortalEnemy", p), "sliderNumberWave", MakeSlider("NumberWave", p, 0, 30),
                "sliderNumberEnemyOneWave", MakeSlider("NumberEnemyOneWave", p, 0, 30), "toggleUiTest", MakeToggle("UiTest", p),
                "toggleUseCustomEnemyWave", MakeToggle("UseCustomEnemyWave", p), "toggleViewEnemyBlood", MakeToggle("ViewEnemyBlood", p),
                "inputFieldGem", Ui("Gem", p, typeof(InputField)).GetComponent<InputField>(),
                "inputFieldStar", Ui("Star", p, typeof(InputField)).GetComponent<InputField>());
            ulti2.onValueChanged.AddPersistentCall(test, "UnlockUlti2_OnValueChanged");
            MakeButton("Close", p, "CLOSE", (test, "Close"));
            // The panel is hidden only after all its children and its Close button are in place.
            panel.SetActive(false);
            return test;
        }

        /// <summary>A uGUI button with its caption and the calls wired to its onClick.</summary>
        static GameObject MakeButton(string name, Transform parent, string caption, params (Object target, string method)[] calls)
        {
            // With no calls given, the button only has its caption. Wire adds any calls to onClick
            // in the order given.
            GameObject go = Ui(name, parent, typeof(Button));
            Label("Text", go.transform, caption);
            Wire(go, calls);
            return go;
        }

        static void Wire(GameObject button, params (Object target, string method)[] calls)
        {
            foreach (var call in calls) button.GetComponent<Button>().onClick.AddPersistentCall(call.target, call.method);
        }

        static Toggle MakeToggle(string name, Transform parent)
        {
            return Ui(name, parent, typeof(Toggle)).GetComponent<Toggle>();
        }

        static Slider MakeSlider(string name, Transform parent, float min, float max)
        {
            // The slider's serialized fields are set by name, and its value starts at the minimum.
            // For example, NumberTowerCanBuy starts at 1.
            return Host.Build.Add<Slider>(Ui(name, parent), "m_MinValue", min, "m_MaxValue", max, "m_Value", min);
        }

        static GameObject Sound(string name, float seconds, bool loop)
        {
            GameObject go = new GameObject(name);
            // Play on awake is off, so the clip sounds only when some component plays it.
            Host.Build.Add<AudioSource>(go, "m_Clip", new AudioClip(name, seconds), "m_Loop", loop, "m_PlayOnAwake", false);
            return go;
        }
    }
}

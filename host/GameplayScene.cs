// The host's Gameplay scene: the objects that scene file would hold, and the prefabs they load.
using System.Collections.Generic;
using Data;
using DG.Tweening;
using Gameplay;
using GeneralVariable;
using UnityEngine;
using UnityEngine.UI;
using B = Host.Build;
using static Host.Build;

namespace Host
{
    public static class GameplayScene
    {
        /// <summary>
        /// Shared prefix for the keys registered in Register and the Resources.Load paths used in
        /// Build, Pools and Canvas. A prefab loaded with this prefix only resolves if Register used
        /// the same string, so a rename must change both sides.
        /// </summary>
        const string Prefabs = "Prefabs/Gameplay/";
        /// <summary>
        /// Enemy ids run 0 to 21 and map ids 0 to 21. EnemyCount also sizes the four sound arrays
        /// in Sounds, one slot per enemy id.
        /// </summary>
        const int EnemyCount = 22, MapCount = 22;

        /// <summary>Registers the prefabs and assets this part loads through Resources.</summary>
        public static void Register()
        {
            // Registers one factory per map id. The key comes from
            // PrefabName.Instance.GetMapPrefabName, so it must match whatever name that method
            // gives the loader for the same id.
            for (int id = 0; id < MapCount; id++)
            {
                // The for loop's variable is a single variable shared by all iterations. Without
                // this copy, every lambda would capture it and build Map(22) once the loop has
                // ended. The copy gives each factory its own id.
                int map = id;
                Engine.RegisterAsset(PrefabName.Instance.GetMapPrefabName(map), () => Map(map));
            }
            for (int id = 0; id < EnemyCount; id++)
            {
                // Copies the loop variable for the same reason as the map loop, so that Enemy_5's
                // factory builds enemy 5 and not enemy 22.
                int enemy = id;
                Engine.RegisterAsset("Prefabs/Enemies/Enemy_" + enemy, () => Enemy(enemy));
            }
            // Sound builds a node that holds an AudioSource whose clip has the given length. Here
            // the clip lasts 1 second; the music below lasts 120 seconds.
            Engine.RegisterAsset("AudioSources/EndGame/sfx_stars", () => Sound("sfx_stars", 1f));
            Engine.RegisterAsset(Prefabs + "Music", () => Sound("gameplay_music", 120f));
            // The smudge is registered under "Effects/" plus its key, and its controller gets the
            // same EffectKey. The load path and the effect's own key therefore stay paired.
            Engine.RegisterAsset("Effects/" + EffectKey.Smudge1, () =>
            {
                GameObject smudge = Art("Smudge1", null, "smudge");
                B.Add<SmudgeEffectController>(smudge, "effectKey", EffectKey.Smudge1);
                return smudge;
            });
            // The factory returns the GameObject, not the controller. Pools later loads it as
            // EnemyExplosionController, which finds this component on the root.
            Engine.RegisterAsset(Prefabs + "EnemyExplosion", () => Art("EnemyExplosion", null, "explosion").AddComponent<EnemyExplosionController>().gameObject);
            Engine.RegisterAsset(Prefabs + "BloodMsg", () =>
            {
                // Pools loads this prefab as BloodMsgController, so the controller must sit on the
                // root node beside the TextMesh it is handed.
                GameObject msg = B.Node("BloodMsg", null, true, typeof(TextMesh));
                return B.Add<BloodMsgController>(msg, "textMesh", msg.GetComponent<TextMesh>()).gameObject;
            });
            // These are method groups used as factories. Each builds a fresh object when the key
            // is loaded.
            Engine.RegisterAsset(Prefabs + "DroppedDiamond", DroppedDiamond);
            Engine.RegisterAsset(Prefabs + "SettingPopup", SettingPopup);
            Engine.RegisterAsset(Prefabs + "EndGamePopup", EndGamePopup);
            Engine.RegisterAsset(Prefabs + "EndGameVideoPopup", EndGameVideoPopup);
            Engine.RegisterAsset(Prefabs + "GameplayTutorial", GameplayTutorial);
            Engine.RegisterAsset(Prefabs + "GameplayVideoPopup", () =>
            {
                GameObject popup = Ui("GameplayVideoPopup", null);
                popup.AddComponent<GameplayVideoController>();
                Label("Text", popup.transform, "Watch a video for a reward");
                // The popup is returned inactive, so an instance stays hidden until its controller
                // shows it.
                popup.SetActive(false);
                return popup;
            });
            // The other hosts register their own keys after this one's. They run in the same order
            // as their Build calls at the end of Build.
            TowersHost.Register();
            EnemiesHost.Register();
            WeaponsHost.Register();
            EndlessHost.Register();
            EffectsHost.Register();
        }

        /// <summary>Creates the scene's objects (runs before any Awake of the scene). The manager comes first: its
        /// Awake resets the battle and loads the map before the wave table is read.</summary>
        public static void Build()
        {
            // The camera is built first because Canvas later needs its Camera component to render
            // the HUD in world units.
            GameObject cameraObject = B.Node("Main Camera", null, true, typeof(Camera));
            cameraObject.tag = "MainCamera";
            // At z = -10 the camera looks along +z at the sprites, which sit at the default z of
            // 0.
            cameraObject.transform.position = new Vector3(0, 0, -10);
            cameraObject.GetComponent<Camera>().fieldOfView = 39f;
            cameraObject.AddComponent<CameraController>();
            // The pinch components read their limits from these fields. The 12.8 by 9.6 area has
            // the same 4:3 ratio as the 1280 by 960 map background built in Map.
            B.Add<PinchZoomFov>(cameraObject, "minFov", 30f);
            B.Add<PinchZoom>(cameraObject, "widthBG", 12.8f, "heightBG", 9.6f);

            GameObject uiRoot = B.Node("GameplayUIRoot", null, false);
            // The tutorial prefab is loaded here, so Register must have run before Build. The
            // delay of 2 seconds is passed to the root controller.
            GameplayUIRootController uiRootController = B.Add<GameplayUIRootController>(uiRoot,
                "gameplayTutorial", Resources.Load<GameObject>(Prefabs + "GameplayTutorial"), "delayTimeOpenTutorial", 2f);
            // The first map's hints (EffectsHost) stay on after the tutorial popup hides the UI root; made before the
            // manager, which they leave when destroyed.
            Ui("TutorialCanvas", null, typeof(Canvas));
            // The manager gets the UI root controller and its reward amounts: 5 lives, 200 money,
            // and 10 for the end-game reward.
            GameObject manager = B.Node("GameplayManager");
            B.Add<GameplayManager>(manager, "gameplayUIRootController", uiRootController,
                "gameplayReward_Life", 5, "gameplayReward_Money", 200, "endgameRewardAmount", 10);
            manager.AddComponent<GamesCounter>();
            // Each of these managers gets its own root node with no fields set; they are created
            // after the manager, as the summary on Build requires.
            B.Node("ReadDataWave").AddComponent<ReadDataWave>();
            B.Node("LineManager").AddComponent<LineManager>();
            B.Node("SpawnEnemy").AddComponent<SpawnEnemy>();
            B.Node("EndlessModeManager").AddComponent<EndlessModeManager>();
            B.Node("MouseClickController").AddComponent<MouseClickController>();
            // Pools and Sounds load the prefabs registered above. Canvas runs after them and
            // receives the camera built at the top of Build.
            Pools();
            Sounds();
            Canvas(cameraObject.GetComponent<Camera>());
            // The sub-hosts build after the core nodes and the HUD exist, in the same order as in
            // Register.
            TowersHost.Build();
            EnemiesHost.Build();
            WeaponsHost.Build();
            EndlessHost.Build();
            EffectsHost.Build();
        }

        static void Pools()
        {
            // Every pool node is parented under this one "Pools" node.
            Transform pools = B.Node("Pools").transform;
            // The prototype is loaded by component type. This works because the BloodMsg factory
            // returns a node that carries the BloodMsgController.
            B.Add<PoolBloodMsgController>(B.Node("BloodMsgs", pools), "prototype", Resources.Load<BloodMsgController>(Prefabs + "BloodMsg"));
            // The explosion list holds a single prototype, the one EnemyExplosion prefab.
            B.Add<SpawnEnemyExplosionController>(B.Node("EnemyExplosions", pools), "effectExplosionsFrefab",
                new List<EnemyExplosionController> { Resources.Load<EnemyExplosionController>(Prefabs + "EnemyExplosion") });
            B.Node("Effects", pools).AddComponent<EffectSpawner>();
            // The diamond prototype is the inactive node built by DroppedDiamond.
            B.Add<DiamondDropper>(B.Node("Diamonds", pools), "droppedDiamondPrototype", Resources.Load<DroppedDiamondController>(Prefabs + "DroppedDiamond"));
            B.Node("Towers", pools).AddComponent<SpawnTower>();
            B.Node("Bullets", pools).AddComponent<SpawnBullet>();
            GameObject filled = B.Node("BuildFilled", pools);
            // The Filled child carries an Image and a BuildTowerFilled, and that component is
            // handed to PoolFilled as its field.
            B.Add<PoolFilled>(filled, "builTowerFilled", B.Node("Filled", filled.transform, false, typeof(Image), typeof(BuildTowerFilled)).GetComponent<BuildTowerFilled>());
            B.Node("ToxicSmokes", pools).AddComponent<SpawnToxicSmoke>();
            B.Node("Mines", pools).AddComponent<SpawnMine>();
            B.Node("SpecialWeapons", pools).AddComponent<SpecialWeaponsMananger>();
        }

        static void Sounds()
        {
            // Each array has EnemyCount (22) elements. Because RandomAudioSource is a reference
            // type, every slot starts as null, one per enemy id.
            B.Add<EnemySoundManager>(B.Node("EnemySoundManager"), "enemyDead", new RandomAudioSource[EnemyCount],
                "bossDeathVoice", new RandomAudioSource[EnemyCount], "bossSpawn", new RandomAudioSource[EnemyCount], "enemySkill", new RandomAudioSource[EnemyCount]);
            AudioSource music = Resources.Load<AudioSource>(Prefabs + "Music");
            // The same music source fills all four entries, so whichever entry the player picks
            // plays the one 120-second clip.
            B.Add<GameplayBackgroundMusic>(B.Node("GameplayBackgroundMusic"), "audioSources", new[] { music, music, music, music });
        }

        /// <summary>The HUD, drawn by the game camera in world units: wave, lives, money and mission along the top, the
        /// pause/speed/settings buttons, the weapon and tower bars, the test buttons, and the parents of the popups (the
        /// revive popup's outside the canvas, which it closes).</summary>
        static void Canvas(Camera camera)
        {
            GameObject canvas = Ui("Canvas", null);
            // The camera is assigned to the Canvas's m_Camera field, so the HUD is drawn by the
            // game camera.
            B.Add<Canvas>(canvas, "m_Camera", camera);
            Transform c = canvas.transform;
            Text wave = Label("Wave", c, "");
            Text mission = Label("Mission", c, "");
            Text health = Label("Health", c, "");
            // Wave, health, money (set below) and mission share the top row at y = 3.2, placed
            // left to right at x = -5.5, -4, -2.5 and 0.
            wave.transform.localPosition = new Vector3(-5.5f, 3.2f);
            health.transform.localPosition = new Vector3(-4f, 3.2f);
            mission.transform.localPosition = new Vector3(0, 3.2f);
            Image waveIcon = Ui("WaveIcon", c, typeof(Image)).GetComponent<Image>();
            Image blurTop = Ui("BlurTop", c, typeof(Image)).GetComponent<Image>();
            // The top blur starts fully transparent, with alpha 0.
            blurTop.color = new Color(0, 0, 0, 0);
            GameObject moneyObject = Ui("Money", c);
            moneyObject.transform.localPosition = new Vector3(-2.5f, 3.2f);
            MoneyController money = B.Add<MoneyController>(moneyObject, "moneyMessage", Label("Text", moneyObject.transform, ""));

            // The pause button has no caption. Its two icon children are handed to
            // PauseButtonController.
            GameObject pause = Button("Pause", c, null);
            GameObject pauseIcon = Ui("PauseIcon", pause.transform, typeof(Image));
            GameObject resumeIcon = Ui("ResumeIcon", pause.transform, typeof(Image), typeof(DOTweenAnimation));
            PauseButtonController pauseButton = B.Add<PauseButtonController>(pause, "pauseIcon", pauseIcon, "resumeIcon", resumeIcon);
            Wire(pause, pauseButton, "OnClick");
            // Speed is built with Ui rather than Button, because it carries a Text on its own node
            // instead of a caption child.
            GameObject speed = Ui("Speed", c, typeof(Button), typeof(Text));
            SpeedButtonController speedButton = speed.AddComponent<SpeedButtonController>();
            Wire(speed, speedButton, "OnClick");
            GameObject setting = Button("Setting", c, "SETTINGS");
            Wire(setting, setting.AddComponent<SettingButtonController>(), "OnClick");
            // The video button is wired only after CanvasController exists, as done at the end of
            // this method.
            GameObject video = Button("VideoButton", c, "FREE");

            UpgradeTowerPopupController upgradePopup = Ui("UpgradeTowerPopup", c).AddComponent<UpgradeTowerPopupController>();
            GameObject towerBar = Ui("TowerBar", c);
            // BottomPos is a sibling of the tower bar under the canvas, not its child.
            GroupChooseController towerBarController = B.Add<GroupChooseController>(towerBar, "bottomPos", Ui("BottomPos", c).transform);
            Weapon(c);
            GateIndicators(c);
            // The blocking panel starts hidden.
            GameObject blocking = Ui("BlockingPanel", c, typeof(Image));
            blocking.SetActive(false);
            GameObject uiTest = TestButtons(c);

            // The setting and end-game popups share one parent inside this canvas.
            Transform popups = Ui("Popups", c).transform;
            // Both video popup parents point to one node under a separate PopupCanvas, which lies
            // outside the HUD canvas.
            Transform endgameVideoParent = Ui("VideoPopups", Ui("PopupCanvas", null, typeof(Canvas)).transform).transform;
            // The three mission icons are given in the order normal, hard, nightmare. The five
            // star clips run from star1 to star5.
            CanvasController controller = B.Add<CanvasController>(canvas,
                "prefabSetting", Resources.Load<GameObject>(Prefabs + "SettingPopup"), "settingPopupParent", popups,
                "prefabEndgame", Resources.Load<GameObject>(Prefabs + "EndGamePopup"), "endgamePopupParent", popups,
                "buttonVideoGameplay", video, "prefabVideoGameplay", Resources.Load<GameObject>(Prefabs + "GameplayVideoPopup"),
                "prefabVideoEndGame", Resources.Load<GameObject>(Prefabs + "EndGameVideoPopup"), "endgameVideoParent", endgameVideoParent, "gameplayVideoParent", endgameVideoParent,
                "waveMessage", wave, "missonMessage", mission, "heathMessage", health, "waveIcon", waveIcon, "blurTop", blurTop,
                "missionLevelIcon", new[] { new Sprite("level_normal"), new Sprite("level_hard"), new Sprite("level_nightmare") },
                "airEnemiesLevelIcon", new Sprite("level_air"), "money", money, "pauseButtonController", pauseButton,
                "speedButtonController", speedButton, "upgradeTowerPopupController", upgradePopup, "groupChooseController", towerBarController,
                "listAudioClipStars", new List<AudioClip> { Clip("star1"), Clip("star2"), Clip("star3"), Clip("star4"), Clip("star5") },
                "blockingNGUIPanel", blocking, "uiTest", uiTest);
            // The video button is wired here because its target, the CanvasController, only exists
            // after the call above.
            Wire(video, controller, "openPanelGameplayVideo");
        }

        /// <summary>The special weapon button (its own part wires the weapons).</summary>
        static void Weapon(Transform c)
        {
            GameObject weapon = Ui("Weapon", c);
            Transform w = weapon.transform;
            // The mine count object and its Count label are handed to the controller as a pair.
            GameObject mines = Ui("Mines", w);
            // The four weapon icon sprites are given in the order weapon_0 to weapon_3.
            B.Add<WeaponChooseController>(weapon, "percentText", Label("Percent", w, ""),
                "iconSprite", Ui("Icon", w, typeof(Image)).GetComponent<Image>(), "iconCancel", Ui("Cancel", w, typeof(Image)).GetComponent<Image>(),
                "iconsSprite", new[] { new Sprite("weapon_0"), new Sprite("weapon_1"), new Sprite("weapon_2"), new Sprite("weapon_3") },
                "mineNumberObject", mines, "mineNumberText", Label("Count", mines.transform, ""), "airObj", Ui("Air", w, typeof(Image)));
        }

        /// <summary>The arrows at the screen's edges that point at start-wave buttons out of view: a hidden prototype
        /// that the manager clones for each button.</summary>
        static void GateIndicators(Transform c)
        {
            GameObject manager = Ui("GateIndicators", c);
            GameObject prototype = Ui("Indicator", manager.transform);
            // The field list starts with two name/value pairs. The loop appends eight more, giving
            // 20 objects in all.
            List<object> fields = new List<object> { "arrowTransform", Ui("Arrow", prototype.transform, typeof(Image)).transform,
                "levelDifficultyImage", Ui("Level", prototype.transform, typeof(Image)).GetComponent<Image>() };
            string[] names = { "topLineLeft", "topLineRight", "bottomLineLeft", "bottomLineRight", "leftLineTop", "leftLineBottom", "rightLineTop", "rightLineBottom" };
            // Coordinates are stored as flat x,y pairs, so line i reads xy[2i] and xy[2i+1]. For
            // example, i = 0 (topLineLeft) is at (-6, 3.3), and i = 4 (leftLineTop) is at the same
            // corner. Names and pairs must keep the same order and count.
            float[] xy = { -6f, 3.3f, 6f, 3.3f, -6f, -3.3f, 6f, -3.3f, -6f, 3.3f, -6f, -3.3f, 6f, 3.3f, 6f, -3.3f };
            for (int i = 0; i < names.Length; i++)
            {
                Transform line = Ui(names[i], manager.transform).transform;
                line.localPosition = new Vector3(xy[2 * i], xy[2 * i + 1]);
                fields.Add(names[i]);
                fields.Add(line);
            }
            // The lines are attached while the prototype is still active. It is deactivated just
            // after, so the prototype itself never shows.
            B.Add<GateIndicator>(prototype, fields.ToArray());
            prototype.SetActive(false);
            // The manager receives the inactive prototype's GateIndicator, which it clones for
            // each start-wave button.
            B.Add<GateIndicatorsManager>(manager, "indicatorProtype", prototype.GetComponent<GateIndicator>());
        }

        /// <summary>The test buttons the HUD shows while TestConfig.UiTest is on: next wave, +money, speed, counts.</summary>
        static GameObject TestButtons(Transform c)
        {
            GameObject test = Ui("UITest", c);
            Transform t = test.transform;
            GameObject next = Button("NextWave", t, "NEXT WAVE");
            Wire(next, next.AddComponent<NextWave>(), "OnClick");
            GameObject more = Button("GetMoreMoney", t, "+100000");
            Wire(more, more.AddComponent<GetMoreMoney>(), "OnClick");
            GameObject x8 = Button("X8", t, null);
            // The X8 button's label starts as "X1". The X8 component is given that label and is
            // also the click target.
            Wire(x8, B.Add<X8>(x8, "speed", Label("Text", x8.transform, "X1")), "OnClick");
            GameObject enemies = Ui("Enemies", t), towers = Ui("Towers", t);
            B.Add<EnemiesCount>(enemies, "displayText", Label("Text", enemies.transform, ""));
            B.Add<TowersCount>(towers, "displayText", Label("Text", towers.transform, ""));
            // The root is returned so CanvasController can hold it as uiTest.
            return test;
        }

        /// <summary>A map: background, build mesh, the gates with their path points (lane 0 of each gate's path) and
        /// shadow road, and the start-wave buttons beside the gates.</summary>
        static GameObject Map(int id)
        {
            GameObject map = B.Node("Map_" + id);
            // The background is 1280 by 960. Every other sprite uses Art's default 40 by 40 unless
            // sizes are passed.
            Art("Background", map.transform, "map_" + id, 1280, 960);
            B.Add<MapController>(map, "mesh", Art("Mesh", map.transform, "map_mesh"));
            GameObject gates = B.Node("Gates", map.transform);
            gates.AddComponent<MapGateController>();
            // Gate 0's path crosses the map from x = -6.4 to 6.4. Gate 1's path comes down from
            // the top at (-0.5, 4.8). Both paths end at (6.4, 1).
            Gate(gates.transform, 0, new Vector2(-6.4f, 1.5f), new Vector2(-3f, 1.5f), new Vector2(-1.5f, -1f), new Vector2(1.5f, -1f), new Vector2(3f, 1f), new Vector2(6.4f, 1f));
            Gate(gates.transform, 1, new Vector2(-0.5f, 4.8f), new Vector2(-0.5f, 2.5f), new Vector2(1.5f, 2.5f), new Vector2(3f, 1f), new Vector2(6.4f, 1f));
            GameObject buttons = B.Node("StartWaveButtons", map.transform);
            GameObject bonus = B.Node("BonusMoney", buttons.transform, false, typeof(TextMesh));
            B.Add<InMapStartWaveButtonsManager>(buttons, "textBonusMoney", bonus.GetComponent<TextMesh>(), "bonusMoneyObject", bonus);
            // Each start-wave button sits near its gate's start. Its PositionLine (Left or Top) is
            // given to its controller.
            StartWaveButton(buttons.transform, 0, new Vector3(-5.5f, 2.3f), GateIndicator.PositionLine.Left);
            StartWaveButton(buttons.transform, 1, new Vector3(0.5f, 3.2f), GateIndicator.PositionLine.Top);
            return map;
        }

        static void Gate(Transform gates, int id, params Vector2[] points)
        {
            // The LineRenderer is added and then disabled.
            GameObject gate = B.Node("Gate" + id, gates, true, typeof(LineRenderer));
            gate.GetComponent<LineRenderer>().enabled = false;
            // The points become children named P0, P1 and so on, in path order. Each is placed by
            // world position, not local position.
            for (int i = 0; i < points.Length; i++) B.Node("P" + i, gate.transform).transform.position = points[i];
        }

        /// <summary>A start-wave button: icon, countdown, a collider for the tap, which calls StartWave.</summary>
        static void StartWaveButton(Transform parent, int id, Vector3 position, GateIndicator.PositionLine line)
        {
            // This button uses UIButton and a BoxCollider2D rather than a uGUI Button. The tap
            // therefore goes through onClick with an EventDelegate instead of Wire.
            GameObject button = B.Node("Button" + id, parent, true, typeof(BoxCollider2D), typeof(UIButton));
            button.transform.position = position;
            GameObject icon = Art("Icon", button.transform, "icon_start_wave");
            GameObject time = B.Node("Time", button.transform, true, typeof(TextMesh));
            // The icon's SpriteRenderer is passed twice, as both icon and renderer. The button's
            // own transform is passed as the start position of the bonus money.
            InMapStartWaveButton controller = B.Add<InMapStartWaveButton>(button, "icon", icon.GetComponent<SpriteRenderer>(),
                "textCountDownTime", time.GetComponent<TextMesh>(), "bonusMoneyStartPosition", button.transform,
                "renderer", icon.GetComponent<SpriteRenderer>(), "positionLine", line);
            button.GetComponent<UIButton>().onClick.Add(new EventDelegate(controller, "StartWave"));
        }

        /// <summary>An enemy: sprite, collider, health bar and shadow; its controllers; out of health, it dies and
        /// goes back to the pool.</summary>
        static GameObject Enemy(int id)
        {
            GameObject enemy = Art("Enemy_" + id, null, "enemy_" + id);
            // The enemy tag comes from GameData.ENEMY_TAG, the same constant other code can use to
            // find enemies.
            enemy.tag = GameData.ENEMY_TAG;
            B.Add<CircleCollider2D>(enemy, "m_Radius", 0.2f);
            enemy.AddComponent<BrightnessShaderValue>();
            GameObject shadow = Art("Shadow", enemy.transform, "shadow");
            GameObject bar = B.Node("HealthBar", enemy.transform);
            // The health bar sits 0.4 units above the enemy. Its health and armor backgrounds each
            // get a Status child, which is passed to EnemyModel.
            bar.transform.localPosition = new Vector3(0, 0.4f, 0);
            GameObject healthBg = Art("HealthBg", bar.transform, "health_bg");
            GameObject armorBg = Art("ArmorBg", bar.transform, "armor_bg");
            EnemyModel model = enemy.AddComponent<EnemyModel>();
            BuffsHolder buffs = enemy.AddComponent<BuffsHolder>();
            EnemyHealthController health = enemy.AddComponent<EnemyHealthController>();
            EnemyMovementController movement = enemy.AddComponent<EnemyMovementController>();
            enemy.AddComponent<EnemyDropDiamondController>();
            B.Add<EnemyShadowController>(enemy, "shadow", shadow, "healthBar", bar);
            // The model is given its sibling controllers and the bar transforms after every
            // component exists, because the fields point at them.
            B.Set(model, "healthController", health, "movementController", movement, "buffsHolder", buffs,
                "healthBarBg", healthBg.transform, "healthBarStatus", Art("Status", healthBg.transform, "health").transform,
                "armorBarBg", armorBg.transform, "armorBarStatus", Art("Status", armorBg.transform, "armor").transform);
            GALDETRO.Core.Architecture.OrderedEventDispatcher outOfHealth = new GALDETRO.Core.Architecture.OrderedEventDispatcher();
            // Dead is added before ReturnPool, so that the enemy's death is handled before it goes
            // back to the pool.
            outOfHealth.AddPersistentCall(model, "Dead");
            outOfHealth.AddPersistentCall(model, "ReturnPool");
            B.Set(health, "outOfHealthEvent", outOfHealth);
            return enemy;
        }

        static GameObject DroppedDiamond()
        {
            GameObject diamond = Art("DroppedDiamond", null, "diamond");
            GameObject text = B.Node("Amount", diamond.transform, true, typeof(TextMesh));
            // The collider radius of 0.3 is larger than the enemy's 0.2. This collider is passed
            // to the controller as touchCollider.
            CircleCollider2D collider = B.Add<CircleCollider2D>(diamond, "m_Radius", 0.3f);
            B.Add<AudioSource>(diamond, "m_PlayOnAwake", false);
            // The diamond is launched at (1, 3) with an acceleration of (0, -9). Its position is
            // bounded between (-6, -4.5) and (6, 4.5).
            DroppedDiamondController controller = B.Add<DroppedDiamondController>(diamond, "diamondAmoundText", text.GetComponent<TextMesh>(),
                "touchCollider", collider, "drop", Clip("diamond_drop"), "pick", Clip("diamond_pick"),
                "initialVelocity", new Vector2(1f, 3f), "acceleration", new Vector2(0, -9f), "minPosition", new Vector2(-6f, -4.5f), "maxPosition", new Vector2(6f, 4.5f));
            // Returned inactive, so pooled copies stay hidden until they are dropped.
            diamond.SetActive(false);
            return diamond;
        }

        /// <summary>The pause/settings popup: music, sound and vibration, resume, restart and quit (each confirmed).</summary>
        static GameObject SettingPopup()
        {
            GameObject popup = Ui("SettingPopup", null);
            ((RectTransform)popup.transform).sizeDelta = new Vector2(6f, 4f);
            Image blur = Ui("Blur", popup.transform, typeof(Image)).GetComponent<Image>();
            GameObject group = Ui("Group", popup.transform);
            // Normal holds the usual buttons and Confirm holds the yes/no pair. The controller
            // gets both so it can switch between them.
            GameObject normal = Ui("Normal", group.transform);
            GameObject confirm = Ui("Confirm", group.transform);
            SettingPopupController controller = B.Add<SettingPopupController>(popup, "nomalComponent", normal, "confirmComponent", confirm,
                "confirmMessage", Label("Message", confirm.transform, ""), "group", group, "blur", blur);
            SettingToggle<MusicButtonController>("Music", normal.transform);
            SettingToggle<SoundButtonController>("Sound", normal.transform);
            SettingToggle<VibrationButtonController>("Vibration", normal.transform);
            // Resume calls the controller's Close directly. Restart and Quit go through their own
            // components.
            Wire(Button("Resume", normal.transform, "RESUME"), controller, "Close");
            GameObject restart = Button("Restart", normal.transform, "RESTART");
            Wire(restart, restart.AddComponent<Gameplay.RestartButtonController>(), "OnClick");
            GameObject quit = Button("Quit", normal.transform, "QUIT");
            Wire(quit, quit.AddComponent<QuitButtonController>(), "OnClick");
            Wire(Button("Yes", confirm.transform, "YES"), controller, "OnClickConfirmYes");
            Wire(Button("No", confirm.transform, "NO"), controller, "OnClickConfirmNo");
            // The confirm group starts hidden, so the popup first shows the normal buttons.
            confirm.SetActive(false);
            popup.SetActive(false);
            return popup;
        }

        static void SettingToggle<T>(string name, Transform parent) where T : SettingButton
        {
            GameObject button = Button(name, parent, null);
            GameObject off = Ui("Off", button.transform, typeof(Image));
            // Enum.Parse converts the node name into a SettingVariable. The names "Music", "Sound"
            // and "Vibration" must match member names exactly, or Parse throws ArgumentException.
            Wire(button, B.Add<T>(button, "settingVariable", System.Enum.Parse<SettingButton.SettingVariable>(name),
                "statusText", Label("Status", button.transform, ""), "imageOff", off.GetComponent<Image>(),
                "imageOn", Ui("On", button.transform, typeof(Image)).GetComponent<Image>()), "OnClick");
        }

        /// <summary>The end-of-battle popup: banner, five stars, the diamonds earned, restart and continue (enabled once it has
        /// opened), share and home.</summary>
        static GameObject EndGamePopup()
        {
            GameObject popup = Ui("EndGamePopup", null);
            Transform p = popup.transform;
            Image bg = Ui("Banner", p, typeof(Image)).GetComponent<Image>();
            GameObject victory = Ui("VictoryEffect", p);
            GameObject defeat = Ui("DefeatEffect", p);
            List<GameObject> stars = new List<GameObject>();
            List<ParticleSystem> impacts = new List<ParticleSystem>();
            // Five stars are placed at x = -200, -100, 0, 100 and 200, with y = 100. Each has its
            // own impact ParticleSystem, which does not play on awake.
            for (int i = 0; i < 5; i++)
            {
                GameObject star = Ui("Star" + i, p, typeof(Image));
                star.GetComponent<Image>().sprite = new Sprite("star");
                star.transform.localPosition = new Vector3(-200 + 100 * i, 100, 0);
                stars.Add(star);
                impacts.Add(B.Add<ParticleSystem>(B.Node("Impact" + i, p), "m_PlayOnAwake", false));
            }
            GameObject restart = Button("Restart", p, "RESTART");
            GameObject continueButton = Button("Continue", p, "CONTINUE");
            // A chained assignment disables both Button components at once.
            restart.GetComponent<Button>().enabled = continueButton.GetComponent<Button>().enabled = false;
            GameObject share = Button("Share", p, "SHARE");
            // The Home button gets BackButtonController but is not wired through Wire.
            Button("Home", p, "HOME").AddComponent<BackButtonController>();
            // Controllers are added to the Restart, Continue and Share nodes inline, and passed
            // straight into the popup's fields.
            B.Add<EndGamePupupController>(popup, "victorySprite", new Sprite("banner_victory"), "defeatSprite", new Sprite("banner_defeat"),
                "bg", bg, "victoryEffect", victory, "defeatEffect", defeat,
                "restartButton", restart.AddComponent<Gameplay.Endgame.RestartButtonController>(),
                "continueButton", continueButton.AddComponent<ContinueButtonController>(),
                "facebookButton", share.AddComponent<ButtonController>(), "facebookButtonOutline", Ui("ShareOutline", p),
                "diamondText", Label("Diamonds", p, ""), "lstStar", stars, "listStarImpactEffect", impacts);
            return popup;
        }

        /// <summary>The first battle's tutorial popup (an NGUI one): how to play, and its close button.</summary>
        static GameObject GameplayTutorial()
        {
            // This popup is built with WorldMapScene's helpers rather than this class's uGUI ones.
            GameObject popup = B.Node("GameplayTutorial", null, false);
            GameplayTutorialPopupController controller = popup.AddComponent<GameplayTutorialPopupController>();
            WorldMapScene.Label(popup.transform, "Text", "Enemies come along the roads. Drag towers from the bar beside them to stop the enemies.");
            WorldMapScene.Button(popup.transform, "Close", controller, "Close");
            return popup;
        }

        /// <summary>The revive popup: a countdown, the diamonds earned, watch a video or skip.</summary>
        static GameObject EndGameVideoPopup()
        {
            GameObject popup = Ui("EndGameVideoPopup", null);
            Transform p = popup.transform;
            // The countdown starts from 5 seconds. Watch and Skip each get this controller as
            // their endGameVideoController.
            EndGameVideoController controller = B.Add<EndGameVideoController>(popup, "gemText", Label("Gems", p, ""),
                "countdownImage", Ui("CountdownFill", p, typeof(Image)).GetComponent<Image>(), "countdownText", Label("Countdown", p, ""),
                "countdownTimeOrigin", 5f);
            B.Add<WatchVideoButtonController>(Button("Watch", p, "REVIVE"), "endGameVideoController", controller);
            B.Add<SkipButtonController>(Button("Skip", p, "SKIP"), "endGameVideoController", controller);
            popup.SetActive(false);
            return popup;
        }

        /// <summary>A uGUI button, with its caption when it has one.</summary>
        static GameObject Button(string name, Transform parent, string caption)
        {
            GameObject go = Ui(name, parent, typeof(Button));
            // A null caption adds no Text child. Pause, X8 and the setting toggles use that form.
            if (caption != null) Label("Text", go.transform, caption);
            return go;
        }

        static void Wire(GameObject button, Object target, string method)
        {
            // Attaches the target's method, by name, to the button's onClick. The object must
            // carry a uGUI Button, which Button, and any Ui call with typeof(Button), provides.
            button.GetComponent<Button>().onClick.AddPersistentCall(target, method);
        }

        static GameObject Art(string name, Transform parent, string sprite, float width = 40, float height = 40)
        {
            GameObject go = B.Node(name, parent, true, typeof(SpriteRenderer));
            SpriteRenderer renderer = go.GetComponent<SpriteRenderer>();
            // Width and height default to 40 by 40. Map passes 1280 by 960 for the background.
            renderer.sprite = new Sprite(sprite, new Vector2(width, height));
            // Every sprite made here gets the Sprites-Brightness material. Enemy also adds
            // BrightnessShaderValue to its root.
            renderer.material = new Material("Sprites-Brightness");
            return go;
        }

        /// <summary>
        /// Clips made here are all 1 second long.
        /// </summary>
        static AudioClip Clip(string name) { return new AudioClip(name, 1f); }

        static GameObject Sound(string name, float seconds)
        {
            // Sound makes a plain GameObject. Its AudioSource's clip shares the object's name, and
            // the clip does not play on awake.
            GameObject go = new GameObject(name);
            B.Add<AudioSource>(go, "m_Clip", new AudioClip(name, seconds), "m_PlayOnAwake", false);
            return go;
        }
    }
}

// The host's part of the battle scene for effects, sounds, map ambience, battle tutorials, in-battle video rewards and developer tools (issue 16).
using System.Collections.Generic;
using Gameplay;
using GeneralVariable;
using Spine.Unity;
using Test;
using UnityEngine;
using UnityEngine.UI;
using B = Host.Build;
using static Host.Build;

namespace Host
{
    public static class EffectsHost
    {
        const string Prefabs = "Prefabs/Gameplay/";
        /// <summary>The maps from the fourth on have rain and animated trees.</summary>
        const int BulletExplosionCount = 7, MapCount = 22, WeatherFrom = 3;
        const string Extended = " (effects)";

        /// <summary>Registers the prefabs and assets this part loads through Resources.</summary>
        public static void Register()
        {
            for (int id = 0; id < BulletExplosionCount; id++)
            {
                int explosion = id;
                Engine.RegisterAsset(Prefabs + "BulletExplosion_" + explosion, () =>
                {
                    GameObject go = B.Node("BulletExplosion_" + explosion, null, true, typeof(SpriteRenderer));
                    B.Add<BulletExplosionController>(go, "id", explosion);
                    B.Add<Animator>(go, "m_State", "explode", "m_Length", 0.4f, "m_EndEvent", "ReturnPool");
                    return go;
                });
            }
            // The enemy explosion's clip hands it back to its pool and switches it off at its end.
            Extend(Prefabs + "EnemyExplosion", explosion =>
                B.Add<Animator>(explosion, "m_State", "explode", "m_Length", 0.6f, "m_EndEvent", "ReturnPool", "m_DeactivateAtEnd", true));
            for (int id = 0; id < MapCount; id++)
            {
                bool weather = id >= WeatherFrom;
                Extend(PrefabName.Instance.GetMapPrefabName(id), map => Ambience(map, weather));
            }
            Extend(Prefabs + "GameplayVideoPopup", VideoPopup);
        }

        /// <summary>Adds this part's objects to the battle scene (runs after GameplayScene.Build's own objects, before any Awake).</summary>
        public static void Build()
        {
            List<BulletExplosionController> bulletExplosions = new List<BulletExplosionController>();
            for (int id = 0; id < BulletExplosionCount; id++) bulletExplosions.Add(Resources.Load<BulletExplosionController>(Prefabs + "BulletExplosion_" + id));
            B.Add<SpawnBulletExplosionController>(B.Node("BulletExplosions", GameObject.Find("Pools").transform), "effectExplosionsFrefab", bulletExplosions);
            Resources.Load<GameObject>(Prefabs + "EnemyExplosion" + Extended);
            Resources.Load<GameObject>(PrefabName.Instance.GetMapPrefabName(GameData.Instance.MapID) + Extended);

            Transform canvas = GameObject.Find("Canvas").transform;
            GameObject edges = Ui("BlurEdges", canvas);
            B.Add<BlurEdgeController>(edges, "topEdge", Ui("Top", edges.transform, typeof(Image)).GetComponent<Image>(),
                "bottomEdge", Ui("Bottom", edges.transform, typeof(Image)).GetComponent<Image>());
            Tutorials(System.Linq.Enumerable.First(Engine.Roots(), root => root.name == "TutorialCanvas").transform);
            Resources.Load<GameObject>(Prefabs + "GameplayVideoPopup" + Extended);
            DeveloperTools(canvas.Find("UITest"));
        }

        /// <summary>Adds this part's objects to a prefab that GameplayScene registers: an extra asset whose builder loads
        /// the prefab and adds to it, so the additions are made once, as templates; Build loads it before the game does.</summary>
        static void Extend(string path, System.Action<GameObject> add)
        {
            Engine.RegisterAsset(path + Extended, () =>
            {
                GameObject prefab = Resources.Load<GameObject>(path);
                add(prefab);
                return prefab;
            });
        }

        /// <summary>What the map prefab holds around the battle: the blur colours, an ambient sound muted while paused,
        /// the start-wave hint beside the start buttons, and on some maps the rain cycle and the trees' Spine animations.</summary>
        static void Ambience(GameObject map, bool weather)
        {
            B.Set(map.GetComponent<MapController>(), "topBlurEdgeColor", new Color(0.1f, 0.2f, 0.1f, 1f), "bottomBlurEdgeColor", new Color(0.2f, 0.1f, 0f, 1f));
            GameObject ambience = B.Node("Ambience", map.transform);
            AudioSource wind = B.Add<AudioSource>(ambience, "m_Clip", new AudioClip("ambience_wind", 30f), "m_Loop", true);
            B.Add<AudioSourceVolumeOverrider>(ambience, "audioSource", wind, "normalVolume", 0.6f);
            StartWaveHint(map.transform.Find("StartWaveButtons"));
            if (!weather) return;
            GameObject rain = B.Node("Rain", map.transform);
            B.Add<MapRainController>(rain, "rain", Art("RainDrops", rain.transform, "rain"), "spit", Art("Spit", rain.transform, "spit"));
            GameObject trees = B.Node("Trees", map.transform);
            trees.AddComponent<MapTreeAnimationController>();
            for (int i = 0; i < 3; i++) B.Node("Tree" + i, trees.transform, true, typeof(SkeletonAnimation)).transform.position = new Vector3(-4f + 4f * i, -3f, 0);
        }

        static void StartWaveHint(Transform buttons)
        {
            GameObject hint = Ui("StartWaveTutorial", buttons);
            GameObject arrow = Ui("Arrow", hint.transform, typeof(Image), typeof(ArrowAnimation));
            B.Add<TutorialManager>(hint, "startWaveMessage", Ui("Message", hint.transform, typeof(Text)), "arrow", arrow);
            B.Set(buttons.GetComponent<InMapStartWaveButtonsManager>(), "tutorialObject", hint);
        }

        /// <summary>The first battle's hints, in the gameplay UI root that the manager shows on that battle only: build a
        /// tower, then tap it (the marker over it is a button) and upgrade it (the tower bar waits meanwhile).</summary>
        static void Tutorials(Transform uiRoot)
        {
            GameObject build = Label("TutorialBuildTower", uiRoot, "Tap a build spot to build a tower");
            build.AddComponent<TutorialBuildTower>();
            GameObject upgrade = Ui("TutorialUpgradeTower", uiRoot);
            GameObject tapOnTower = Ui("TapOnTower", upgrade.transform, typeof(Image), typeof(ArrowAnimation), typeof(Button));
            GameObject tapOnUpgrade = Label("TapOnUpgrade", upgrade.transform, "Tap the upgrade button");
            tapOnUpgrade.SetActive(false);
            TutorialUpgradeTower tutorial = B.Add<TutorialUpgradeTower>(upgrade, "tutorialTapOnTower", tapOnTower);
            tapOnTower.GetComponent<Button>().onClick.AddPersistentCall(tutorial, "TryShowTutorialTapOnTower");
            B.Set(tutorial, "onTutorialTapOnUpgradeButton", Dispatcher(tapOnUpgrade, true), "onPassed", Dispatcher(tapOnUpgrade, false));
        }

        static GALDETRO.Core.Architecture.OrderedEventDispatcher Dispatcher(GameObject target, bool active)
        {
            GALDETRO.Core.Architecture.OrderedEventDispatcher dispatcher = new GALDETRO.Core.Architecture.OrderedEventDispatcher();
            dispatcher.AddPersistentCall(target, "SetActive", active);
            return dispatcher;
        }

        /// <summary>The in-battle video popup's choices: money, a life, or close.</summary>
        static void VideoPopup(GameObject popup)
        {
            GameplayVideoController controller = popup.GetComponent<GameplayVideoController>();
            B.Set(controller, "moneyButton", Button("Money", popup.transform, "+200 MONEY", controller, "WatchForMoney"),
                "lifeButton", Button("Life", popup.transform, "+5 LIVES", controller, "WatchForLife"));
            Button("Close", popup.transform, "CLOSE", controller, "Close");
        }

        /// <summary>The test panel's object switchers (a dropdown and a toggle), the zoom read-out, the end-game test
        /// button, and the camera's test components.</summary>
        static void DeveloperTools(Transform uiTest)
        {
            GameObject panel = Ui("Switchers", uiTest);
            GameObject list = Ui("Switchers", panel.transform);
            B.Add<ObjectSwitcher>(B.Node("Mission", list.transform), "targetObect", GameObject.Find("Canvas/Mission"), "displayName", "Mission text");
            Camera camera = Camera.main;
            B.Add<ObjectSwitcher>(B.Node("PinchZoom", list.transform), "targetObect", camera.GetComponent<PinchZoom>(), "displayName", "Pinch zoom");
            B.Node("Trees", list.transform).AddComponent<ObjectSwitcherAllEnemiesAnimation>();
            B.Node("DOTween", list.transform).AddComponent<ObjectSwitcherForDOTweenComponent>();
            Dropdown dropdown = B.Add<Dropdown>(Ui("Pick", panel.transform), "m_CaptionText", Label("Label", panel.transform.Find("Pick"), "").GetComponent<Text>());
            Toggle toggle = Ui("State", panel.transform, typeof(Toggle)).GetComponent<Toggle>();
            ObjectSwitcherManager manager = B.Add<ObjectSwitcherManager>(panel, "switcherDropdown", dropdown, "stateToggle", toggle);
            dropdown.onValueChanged.AddPersistentCall(manager, "OnSelected");
            toggle.onValueChanged.AddPersistentCall(manager, "OnStateChanged");
            Button("Refresh", panel.transform, "REFRESH", manager, "Refresh");

            B.Add<UITestGroup>(Ui("Zoom", uiTest), "zoomFactorText", Label("Text", uiTest.Find("Zoom"), "").GetComponent<Text>());
            B.Add<TestEndgame>(Button("Endgame", uiTest, "END GAME", null, null), "battleStatus", BattleStatus.Victory);
            uiTest.Find("Endgame").GetComponent<Button>().onClick.AddPersistentCall(uiTest.Find("Endgame").GetComponent<TestEndgame>(), "OnClick");
            B.Add<TestCameraViewSetter>(camera.gameObject, "camera", camera, "desiredPosition", new Vector3(2f, 1f, -8f), "DesiredFov", 30f);
            B.Add<TestTurnOffMainCamera>(camera.gameObject, "mainCamera", camera);
        }

        static GameObject Label(string name, Transform parent, string text)
        {
            GameObject go = Ui(name, parent, typeof(Text));
            go.GetComponent<Text>().text = text;
            return go;
        }

        static GameObject Button(string name, Transform parent, string caption, Object target, string method)
        {
            GameObject go = Ui(name, parent, typeof(Button));
            Label("Text", go.transform, caption);
            if (target != null) go.GetComponent<Button>().onClick.AddPersistentCall(target, method);
            return go;
        }

        static GameObject Art(string name, Transform parent, string sprite)
        {
            GameObject go = B.Node(name, parent, true, typeof(SpriteRenderer));
            go.GetComponent<SpriteRenderer>().sprite = new Sprite(sprite);
            return go;
        }
    }
}

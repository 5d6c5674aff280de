// The host's part of the battle scene for endless mode and the battle's reports to quests and analytics (issue 15).
using System.Collections.Generic;
using Gameplay;
using UnityEngine;
using UnityEngine.UI;
using B = Host.Build;

namespace Host
{
    public static class EndlessHost
    {
        const string Popup = "Prefabs/Gameplay/EndlessResultPopup";

        /// <summary>Registers the prefabs and assets this part loads through Resources.</summary>
        public static void Register()
        {
            Engine.RegisterAsset(Popup, EndlessResultPopup);
        }

        /// <summary>Adds this part's objects to the battle scene (runs after GameplayScene.Build's own objects, before any Awake):
        /// the endless loop (waves 2 to 3 of the endless maps' tables repeat), the endless result popup for the canvas, and the
        /// quest updaters and map analytics (under the manager, so that they go before it when the scene closes and their
        /// OnDestroy still finds it).</summary>
        public static void Build()
        {
            EndlessModeManager endless = Object.FindObjectOfType<EndlessModeManager>();
            B.Set(endless, "waveLoopBegin", 2, "waveLoopEnd", 3, "endlessResultCalculator", endless.gameObject.AddComponent<EndlessResultCalculator>());
            B.Set(Object.FindObjectOfType<CanvasController>(), "prefabEndlessResult", Resources.Load<GameObject>(Popup),
                "endlessResultPopupParent", GameObject.Find("Canvas/Popups").transform);
            B.Node("BattleReports", Object.FindObjectOfType<GameplayManager>().transform, true, typeof(QuestUpdateEnemyKilled), typeof(QuestUpdaterBeatGame), typeof(QuestUpdaterEarlyCall),
                typeof(QuestUpdaterGetStars), typeof(QuestUpdaterTowers), typeof(MapAnalytics));
        }

        /// <summary>The endless result popup: waves survived, enemies defeated, gems earned, five stars, restart and continue.</summary>
        static GameObject EndlessResultPopup()
        {
            GameObject popup = B.Node("EndlessResultPopup", null, true, typeof(RectTransform));
            Transform p = popup.transform;
            List<GameObject> stars = new List<GameObject>();
            List<ParticleSystem> impacts = new List<ParticleSystem>();
            for (int i = 0; i < 5; i++)
            {
                GameObject star = B.Node("Star" + i, p, true, typeof(RectTransform), typeof(Image));
                star.GetComponent<Image>().sprite = new Sprite("star");
                star.transform.localPosition = new Vector3(-200 + 100 * i, 100, 0);
                stars.Add(star);
                impacts.Add(B.Add<ParticleSystem>(B.Node("Impact" + i, p), "m_PlayOnAwake", false));
            }
            EndlessResultPopupController controller = B.Add<EndlessResultPopupController>(popup, "victoryEffect", B.Node("VictoryEffect", p, false),
                "waveSurvivedText", Label(p, "Waves"), "enemiesDefeatedText", Label(p, "Enemies"), "gemEarnText", Label(p, "Gems"),
                "lstStar", stars, "listStarImpactEffect", impacts, "endlessResultAnalytics", popup.AddComponent<EndlessResultAnalytics>());
            Button(p, "Restart", "RESTART").onClick.AddPersistentCall(controller, "Restart");
            Button(p, "Continue", "CONTINUE").onClick.AddPersistentCall(controller, "GoBackMainMenu");
            return popup;
        }

        static Text Label(Transform parent, string name, string text = "")
        {
            Text label = B.Add<Text>(B.Node(name, parent, true, typeof(RectTransform)));
            label.text = text;
            return label;
        }

        static Button Button(Transform parent, string name, string caption)
        {
            GameObject go = B.Node(name, parent, true, typeof(RectTransform), typeof(Button));
            Label(go.transform, "Text", caption);
            return go.GetComponent<Button>();
        }
    }
}

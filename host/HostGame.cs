// The host's scenes: what each scene file would hold, built in code from the game's own components.
// Each part of the game adds its objects to a scene in its own file (MainMenuScene, ServicesHost, WorldMapScene, GameplayScene).
using Data;
using UnityEngine;

namespace Host
{
    public static class HostGame
    {
        /// <summary>Resets the engine, registers the scenes and prefabs, and loads the first scene.</summary>
        public static void Start()
        {
            Engine.Reset();
            ServicesHost.Register();
            MainMenuScene.Register();
            WorldMapScene.Register();
            GameplayScene.Register();
            Engine.RegisterScene("mainmenu", () => { Boot(); ServicesHost.Boot(); MainMenuScene.Build(); ServicesHost.MainMenu(); });
            Engine.RegisterScene("worldmap", () => { Boot(); ServicesHost.Boot(); WorldMapScene.Build(); ServicesHost.WorldMap(); });
            Engine.RegisterScene("gameplay", () => { Boot(); ServicesHost.Boot(); GameplayScene.Build(); });
            Engine.LoadSceneNow("mainmenu");
            Engine.Broadcast("OnApplicationFocus", true);
        }

        /// <summary>The boot object that reads the tables; it is made once and kept across scenes.</summary>
        static void Boot()
        {
            if (Object.FindObjectOfType<ReadDataUnit>() != null) return;
            GameObject data = new GameObject("Data");
            Object.DontDestroyOnLoad(data);
            data.AddComponent<ReadDataWorldMapAndConfig>();
            data.AddComponent<ReadDataUnit>();
        }
    }
}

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
            new GameObject("Boot").AddComponent<ReadDataWorldMapAndConfig>();
            Engine.LoadSceneNow("mainmenu");
            Engine.Broadcast("OnApplicationFocus", true);
        }

        /// <summary>Each scene's own object that reads the unit tables when the scene loads, so that they take the upgrades
        /// chosen before it. The config and world map tables are read once, at the start (the map table read twice would
        /// list each area twice).</summary>
        static void Boot()
        {
            new GameObject("Data").AddComponent<ReadDataUnit>();
        }
    }
}

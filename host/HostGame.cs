// The host's scenes: what each scene file would hold, built in code from the game's own components.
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
            Engine.RegisterScene("mainmenu", MainMenu);
            Engine.LoadSceneNow("mainmenu");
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

        static void MainMenu()
        {
            Boot();
        }
    }
}

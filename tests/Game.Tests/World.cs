// Test helper: a fresh engine and game state in a temporary data folder, and a program restart.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    public static class World
    {
        /// <summary>Starts the program as a first run: new data folder, new game state, the first scene.</summary>
        public static string Start()
        {
            string dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
            Engine.Reset();
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir);
            ForgetGameState();
            HostGame.Start();
            return dir;
        }

        /// <summary>Quits (PlayerPrefs are written) and starts the program again on the same data folder.</summary>
        public static void Restart()
        {
            Engine.Quit();
            Engine.Reset();
            ForgetGameState();
            HostGame.Start();
        }

        /// <summary>Runs commands through the host, as typed, and returns what they printed.</summary>
        public static string Run(params string[] lines)
        {
            StringWriter output = new StringWriter();
            Commands commands = new Commands(output);
            foreach (string line in lines) commands.Execute(line);
            return output.ToString();
        }

        /// <summary>Captures what the game logs as errors while the action runs.</summary>
        public static string Errors(Action action)
        {
            TextWriter old = Console.Error;
            StringWriter capture = new StringWriter();
            Console.SetError(capture);
            try { action(); }
            finally { Console.SetError(old); }
            return capture.ToString();
        }

        /// <summary>A new process has no singletons yet: clears every lazily made instance of the game (after the
        /// engine is emptied, since an OnDestroy may make one again).</summary>
        static void ForgetGameState()
        {
            Assembly game = typeof(Middle.Config).Assembly;
            foreach (Type type in game.GetTypes())
            {
                for (Type t = type; t != null; t = t.BaseType)
                {
                    if (t.ContainsGenericParameters) continue;
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public))
                        if (!f.IsLiteral && !f.IsInitOnly && f.Name.TrimStart('_').Equals("instance", StringComparison.OrdinalIgnoreCase))
                            f.SetValue(null, null);
                }
            }
        }
    }
}

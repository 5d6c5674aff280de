// The host's part of the battle scene for enemy skills, bosses, minions, projectiles, diamonds and new-enemy cards (issue 13).
namespace Host
{
    public static class EnemiesHost
    {
        /// <summary>Registers the prefabs and assets this part loads through Resources.</summary>
        public static void Register()
        {
        }

        /// <summary>Adds this part's objects to the battle scene (runs after GameplayScene.Build's own objects, before any Awake).</summary>
        public static void Build()
        {
        }
    }
}

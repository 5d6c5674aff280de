// The host's part of the battle scene for towers and their bullets and explosions, the tower bar and the tower popups (issues 11, 12).
namespace Host
{
    public static class TowersHost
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

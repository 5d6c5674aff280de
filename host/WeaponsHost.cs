// The host's part of the battle scene for the special weapons: the HUD weapon button and the four weapons (issue 14).
namespace Host
{
    public static class WeaponsHost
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

// The host's Gameplay scene: the objects that scene file would hold, and the prefabs they load.
namespace Host
{
    public static class GameplayScene
    {
        /// <summary>Registers the prefabs and assets this part loads through Resources.</summary>
        public static void Register()
        {
        }

        /// <summary>Creates the scene's objects (runs before any Awake of the scene).</summary>
        public static void Build()
        {
        }
    }
}

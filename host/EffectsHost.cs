// The host's part of the battle scene for effects, sounds, map ambience, battle tutorials, in-battle video rewards and developer tools (issue 16).
namespace Host
{
    public static class EffectsHost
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

// The host's part of the battle scene for endless mode and the battle's reports to quests and analytics (issue 15).
namespace Host
{
    public static class EndlessHost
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

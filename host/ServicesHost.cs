// The host's part for the application services: the application entry object kept across scenes, and the
// service panels that the title and world map scenes hold (daily bonus, missions, message popup, shop).
namespace Host
{
    public static class ServicesHost
    {
        /// <summary>Registers the prefabs and assets the services load through Resources.</summary>
        public static void Register()
        {
        }

        /// <summary>Objects kept across scenes, made once (runs in every scene before the scene's own objects).</summary>
        public static void Boot()
        {
        }

        /// <summary>The services' objects in the title scene.</summary>
        public static void MainMenu()
        {
        }

        /// <summary>The services' objects in the world map scene.</summary>
        public static void WorldMap()
        {
        }
    }
}

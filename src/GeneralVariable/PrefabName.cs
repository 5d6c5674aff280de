/*
 * Resources paths of the prefabs that the game loads by name: the menu music, each map, each
 * tower and bullet by tower id and level, and the explosions.
 */
namespace GeneralVariable
{
    public class PrefabName : Singleton<PrefabName>
    {
        public string GetMenuBackgroundMusicPrefabName()
        {
            return "Prefabs/MenuBackgroundMusic";
        }

        public string GetMapPrefabName(int mapId)
        {
            return "Prefabs/Maps/Map_" + mapId;
        }

        public string GetTowerPrefabName(int id, int level)
        {
            return "Prefabs/Towers/Tower_" + id + "_" + level;
        }

        public string GetBulletPrefabName(int id, int level)
        {
            return "Prefabs/Bullets/Bullet_" + id + "_" + level;
        }

        public string GetExplosionPrefabName(int id)
        {
            return "Prefabs/Explosions/Explosion_" + id;
        }

        public string GetAirCraftRocketExplosion()
        {
            return "Prefabs/Explosions/AirCraftRocketExplosion";
        }
    }
}

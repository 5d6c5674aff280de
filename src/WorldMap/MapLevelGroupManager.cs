/*
 * A scene singleton that gives other code access to the four tower, skill and special weapon
 * selection controllers assigned in the inspector.
 */
using UnityEngine;

namespace WorldMap
{
    public class MapLevelGroupManager : SingletonMonoBehaviour<MapLevelGroupManager>
    {
        public SelectTowerGroupController selectTowerGroupController;
        public TowerSlectedGroupController towerSlectedGroupController;
        public SelectSkillGroupController selectSkillGroupController;
        public SpecialWeaponSelectedButtonController specialWeaponSelectedButtonController;
    }
}

/*
 * Inspector-assigned references to the space themes for the main menu, endless mode and world map.
 */
using UnityEngine;

namespace WorldMap
{
    public class BackgroundThemeManager : MonoBehaviour 
    {
        public BackgroundThemeController spaceMainMenu;
        public BackgroundThemeController spaceEndless;
        public BackgroundThemeController spaceWorldMap;
    }
}

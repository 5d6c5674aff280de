/*
 * Scene-wide singleton that holds inspector-set references to the three scroll views and the
 * detail panel. Buttons and tabs reach these through Instance.
 */
using UnityEngine;
using WorldMap;

namespace WorldMap
{
	public class WikiPopupManager : SingletonMonoBehaviour<WikiPopupManager> {

        public WikiScrollViewTowerController wikiScrollViewTowerController;
        public WikiScrollViewEnemyController wikiScrollViewEnemyController;
        public WikiScrollViewWeaponController wikiScrollViewWeaponController;
        public WikiItemContentController wikiItemContentController;

        private void Start()
        {
          
        }

    }
}

/*
 * Shows a build-tower hint only on the first play of map 0 at battle level 1, and hides it once
 * the first tower is added.
 */
using UnityEngine;
using Middle;

namespace Gameplay
{
    public class TutorialBuildTower : MonoBehaviour
    {
        public void Awake()
        {
            if ((UserData.Instance.GetMapStatus (0) == MapStatus.ZeroStar) && (GameData.Instance.BattleLevel == BattleLevel.Normal) && (GameData.Instance.MapID == 0))
            {
                GameData.Instance.OnTowerAdded += Instance_OnTowerAdded;
            }
            else
            {
                gameObject.SetActive(false);
            }
        }

        void Instance_OnTowerAdded(TowerModel obj)
        {
            // Unsubscribes first, so the hint reacts to a single tower and the singleton's event
            // no longer references this object.
            GameData.Instance.OnTowerAdded -= Instance_OnTowerAdded;
            gameObject.SetActive(false);
        }
    }
}

/*
 * Restricts the sibling NeighborTowers list to towers that carry a TowerAttackController,
 * installing the filter in Awake.
 */
namespace Gameplay
{
    using UnityEngine;

    [DisallowMultipleComponent]
    [RequireComponent(typeof(NeighborTowers))]
    public class NeighborTowersAttackerOnly : MonoBehaviour
    {
        public void Awake()
        {
            GetComponent<NeighborTowers>().AdditionalConditionChecker = Checker;
        }

        bool Checker(TowerModel towerModel)
        {
            return towerModel.GetComponent<TowerAttackController>() != null;
        }
    }
}

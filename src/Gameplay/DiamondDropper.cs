/*
 * Singleton that spawns dropped diamonds from a pool seeded with one prototype in Awake. DropAt
 * takes a pooled instance and starts it at the given position with the given amount.
 */
using GALDETRO.Core.Architecture.Pool;
using UnityEngine;

namespace Gameplay
{
	public class DiamondDropper : SingletonMonoBehaviour<DiamondDropper>
	{
		[SerializeField] DroppedDiamondController droppedDiamondPrototype;
		Pool<DroppedDiamondController> diamondsPool = new Pool<DroppedDiamondController>();

		public void Awake() {
			diamondsPool.PushPrototype(droppedDiamondPrototype);
		}

		public void DropAt(Vector3 position, int amount) {
			DroppedDiamondController droppedDiamond = diamondsPool.TakeInstance(true);
			droppedDiamond.StartAt(position, amount);
		}
	}
}

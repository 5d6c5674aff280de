/*
 * A singleton created on first access, with no state or behavior beyond its Instance accessor.
 */
using UnityEngine;
using GALDETRO.Core.Gameplay;

namespace Gameplay
{
	public class GameplayDelivery
	{
		private static GameplayDelivery instance;

		public static GameplayDelivery Instance {
			get {
				if (instance == null) {
					instance = new GameplayDelivery ();
				}
				return instance;
			}
		}
	}
}

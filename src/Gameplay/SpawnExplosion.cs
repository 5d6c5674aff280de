/*
 * Pools explosion objects and is reachable through the static Current set in Awake. Rocket
 * explosions sit in one list, taken from the front and loaded from Resources when empty; bullet
 * explosions sit in lists indexed by tower id and level, sized in Awake from the tower parameters,
 * with prototypes loaded once per explosion id and cached. Pushing an object deactivates it and
 * appends it to its list.
 */
using UnityEngine;
using System.Collections.Generic;
using Gameplay;

namespace Gameplay
{
	public class SpawnExplosion : MonoBehaviour
	{
		public static SpawnExplosion Current { get; set; }

		// Air craft
		private List<GameObject> poolAirCraftRocketExplosion = new List<GameObject> ();

		//Tower
		private List<List<List<ExplosionController>>> poolBulletExplosion = new List<List<List<ExplosionController>>>();

		private Dictionary<int, ExplosionController> explosionPrototypes = new Dictionary<int, ExplosionController>();

		private void Awake ()
		{
			Current = this;

			// Init pool for bullet explosion.
			poolBulletExplosion.Clear();
			for (int i = 0; i < Parameter.TowerParameter.Instance.GetNumberOfTower(); i++)
			{
				poolBulletExplosion.Add(new List<List<ExplosionController>>());
				for (int j = 0; j < Parameter.TowerParameter.Instance.GetNumberOfLevel(); j++)
				{
					poolBulletExplosion[i].Add(new List<ExplosionController>());
				}
			}
		}

		public void PushAirCraftRocketExplosion (GameObject explosion)
		{
			explosion.SetActive (false);
			poolAirCraftRocketExplosion.Add (explosion);
		}

		public GameObject GetAirCraftRocketExplosion ()
		{
			GameObject explosion = null;
			if (poolAirCraftRocketExplosion.Count > 0)
            {
                explosion = poolAirCraftRocketExplosion[0];
				poolAirCraftRocketExplosion.RemoveAt (0);
                explosion.SetActive(true);
			}
			else
			{
				// A new object keeps the prefab's own active state; only reused ones are activated
				// here.
				string prefabName = GeneralVariable.PrefabName.Instance.GetAirCraftRocketExplosion ();
                explosion = Instantiate (Resources.Load (prefabName)) as GameObject;
			}

			return explosion;
		}

		private ExplosionController GetExplosionPrototype(int id)
		{
			ExplosionController prototype;
			// Loaded from Resources once per id and kept, so later calls return the cached
			// prototype.
			if (!this.explosionPrototypes.TryGetValue(id, out prototype))
			{
                string prefabName = GeneralVariable.PrefabName.Instance.GetExplosionPrefabName(id);
				prototype = Resources.Load<ExplosionController>(prefabName);
				this.explosionPrototypes.Add(id, prototype);
			}

			return prototype;
		}

		public ExplosionController GetBulletExplosion(int id, int level)
		{
			ExplosionController explosion = null;
			// An out-of-range id or level returns null.
			if (id < Parameter.TowerParameter.Instance.GetNumberOfTower() && level < Parameter.TowerParameter.Instance.GetNumberOfLevel())
			{
				if (poolBulletExplosion[id][level].Count == 0)
				{
                    // explosionId is 0 for every tower id, so all new bullet explosions come from
                    // prototype 0.
                    int explosionId = 0;
                    if (id == 0 || id == 5) explosionId = 0; // normal bullet explosions
					 
					explosion = Instantiate(this.GetExplosionPrototype(explosionId));
				}
				else
				{
					explosion = poolBulletExplosion[id][level][0];
					poolBulletExplosion[id][level].Remove(explosion);
				}
			}

			return explosion;
		}

		public void PushBulletExplosion(ExplosionController explosion, int id, int level)
        {
            explosion.gameObject.SetActive(false);
            // id and level are not checked here, so they must be valid pool indices.
            poolBulletExplosion[id][level].Add(explosion);
        }
		
	}
}

/*
 * Places and pools the mines of the land-mine weapon. A mine blows up when a ground enemy comes within
 * the weapon's range of it, damaging every ground enemy in that range.
 */
using System.Collections.Generic;
using Parameter;
using UnityEngine;

namespace Gameplay
{
    /// <summary>
    /// Places land mines, reusing hidden ones before instantiating the prefab, and each frame sets
    /// off every live mine that has an enemy in range. A mine that goes off damages each enemy in
    /// range, shows the land-mine explosion at its spot and is hidden and moved from the live list
    /// to the pool.
    /// </summary>
    public class SpawnMine : SingletonMonoBehaviour<SpawnMine>
    {
        [SerializeField] private GameObject minePrefab;

        /// <summary>
        /// Live mines on the map, which are the only ones Update checks; pool holds the hidden
        /// mines for reuse.
        /// </summary>
        private readonly List<GameObject> mines = new List<GameObject>();
        private readonly List<GameObject> pool = new List<GameObject>();

        public void Spawn(Vector3 position)
        {
            GameObject mine;
            if (pool.Count > 0)
            {
                mine = pool[pool.Count - 1];
                pool.RemoveAt(pool.Count - 1);
            }
            else
            {
                mine = Instantiate(minePrefab, transform);
            }
            mine.transform.position = position;
            mine.SetActive(true);
            mines.Add(mine);
        }

        private void Update()
        {
            int id = (int)SpecialWeaponType.LandMine;
            // The table range is divided by 100, so a stored 150 gives a radius of 1.5 world
            // units.
            float aoe = WeaponParameter.Instance.GetWeaponRange(id) / 100f;
            bool isAttackAir = WeaponParameter.Instance.GetAirAttackStatus(id);
            // The loop runs backward because Push removes the exploded mine from mines; going
            // forward would skip the mine after it.
            for (int i = mines.Count - 1; i >= 0; i--)
            {
                Vector3 position = mines[i].transform.position;
                List<EnemyModel> enemies = DraggedWeaponController.EnemiesInRange(position, aoe, isAttackAir);
                if (enemies.Count == 0)
                {
                    continue;
                }
                int damage = WeaponParameter.Instance.GetWeaponDamage(id);
                foreach (EnemyModel enemy in enemies)
                {
                    enemy.ChangeHealth(damage, damage);
                }
                DraggedWeaponController.ShowExplosion(SpecialWeaponType.LandMine, position).GetComponent<ExplosionMineController>().Init(position);
                Push(mines[i]);
            }
        }

        private void Push(GameObject mine)
        {
            mine.SetActive(false);
            mines.Remove(mine);
            pool.Add(mine);
        }

        /// <summary>Takes every mine back when the battle restarts.</summary>
        public void Reload()
        {
            // Copied to an array because Push removes each mine from mines, and changing a list
            // while enumerating it throws.
            foreach (GameObject mine in mines.ToArray())
            {
                Push(mine);
            }
        }
    }
}

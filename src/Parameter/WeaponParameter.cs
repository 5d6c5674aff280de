/*
 * Holds the weapon table as a list indexed by weapon id and answers stat lookups against it.
 * Weapons are pushed in through SetWeaponParameter. Every getter except GetWeapon checks the id
 * against the list bounds and returns a fallback instead of throwing: "--" for text, 0 for
 * numbers, true for air attack and 500 for unlock cost. Because list position stands in for the
 * id, lookups only line up when weapons are added in id order starting at 0.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Parameter
{
    public class WeaponParameter : Singleton<WeaponParameter>
    {
        private List<Weapon> listWeapon = new List<Weapon>();

        /// <summary>
        /// Valid ids run from 0 to Count - 1. Only GetMoneyToUnlock uses this helper; the other
        /// getters repeat the same bounds test inline.
        /// </summary>
        private bool CheckId(int weaponId)
        {
            if (weaponId < 0 || weaponId >= listWeapon.Count)
                return false;
            return true;
        }

        public void SetWeaponParameter(Weapon weapon)
        {
            int count = listWeapon.Count;
            // A weapon is appended only while the list holds no more entries than its id, so an id
            // already covered is ignored. For example, with 3 weapons stored, id 3 or id 7 is
            // appended at position 3, while id 1 is dropped.
            if (count <= weapon.id)
            {
                listWeapon.Add(weapon);
            }
        }

        public string GetWeaponName(int weaponId)
        {
            if (weaponId < listWeapon.Count && weaponId >= 0)
            {
                return listWeapon[weaponId].name;
            }
            return "--";
        }

        public bool GetAirAttackStatus(int weaponId)
        {
            // default is attackable
            if (weaponId < listWeapon.Count && weaponId >= 0)
            {
                return listWeapon[weaponId].isAttackAir;
            }
            return true;
        }
        public string GetWeaponDescription(int weaponId)
        {
            if (weaponId < listWeapon.Count && weaponId >= 0)
            {
                return listWeapon[weaponId].decription;
            }
            return "--";
        }

        public int GetWeaponRange(int weaponId)
        {
            if (weaponId < listWeapon.Count && weaponId >= 0)
            {
                return listWeapon[weaponId].aoe;
            }
            return 0;
        }

        public int GetWeaponDamage(int weaponId)
        {
            if (weaponId < listWeapon.Count && weaponId >= 0)
            {
                return listWeapon[weaponId].damage;
            }
            return 0;
        }
        public int GetWeaponCooldownTimeMiliSecond(int weaponId)
        {
            if (weaponId < listWeapon.Count && weaponId >= 0)
            {
                return listWeapon[weaponId].cooldownTime;
            }
            return 0;
        }
        public int GetWeaponActivationTime(int weaponId)
        {
            if (weaponId < listWeapon.Count && weaponId >= 0)
            {
                return listWeapon[weaponId].activationTime;
            }
            return 0;
        }
        public int GetWeaponBeforeActiveTime(int weaponId)
        {
            if (weaponId < listWeapon.Count && weaponId >= 0)
            {
                return listWeapon[weaponId].delayTime;
            }
            return 0;
        }

        public int GetWeaponCooldownIncreaseTime(int weaponId)
        {
            if (weaponId < listWeapon.Count && weaponId >= 0)
            {
                return listWeapon[weaponId].cooldownIncreaseTime;
            }
            return 0;
        }
        public int GetWeaponSlowPercent(int weaponId)
        {
            if (weaponId < listWeapon.Count && weaponId >= 0)
            {
                return listWeapon[weaponId].slowPercent;
            }
            return 0;
        }
        public int GetMoneyToUnlock(int weaponId)
        {
            if (CheckId(weaponId))
            {
                return listWeapon[weaponId].moneyToUnlock;
            }

            return 500;
        }

        internal int GetNumberOfWeapon()
        {
            if (listWeapon == null)
                return 0;

            return listWeapon.Count;
        }


        /// <summary>
        /// Indexes the list without a bounds check, so an id outside 0 to Count - 1 throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public Weapon GetWeapon(int id)
        {
            return listWeapon[id];
        }
    }
}

/*
 * Counts special weapon uses per weapon Id from the scene's WeaponChooseController. At game end it
 * sends each count under UseSpecialWeapon_WeaponId and clears the table.
 */
using GALDETRO.Core;
using GALDETRO.Core.Architecture;
using System.Collections.Generic;
using UnityEngine;

namespace Gameplay
{
    public class QuestUpdaterUseWeapon : MonoBehaviour
    {
        private IQuestUpdater questUpdater;
        private Dictionary<int, int> weaponsUsage = new Dictionary<int, int>();

        public void Awake()
        {
            questUpdater = ApplicationEntry.Instance.Service.QuestUpdater;
            SingletonMonoBehaviour<GameplayManager>.Instance.OnEndGameEvent += Instance_OnEndGameEvent;
            // The chooser is looked up in Awake, so it must already be in the scene.
            WeaponChooseController weapon = FindObjectOfType<WeaponChooseController>();
            weapon.OnUseWeapon += WeaponChooseController_OnUseWeapon;
        }

        private void WeaponChooseController_OnUseWeapon(int weaponId)
        {
            if (weaponsUsage.ContainsKey(weaponId))
            {
                weaponsUsage[weaponId]++;
            }
            else
            {
                weaponsUsage[weaponId] = 1;
            }
        }

        private void Instance_OnEndGameEvent()
        {
            UpdateQuests();
        }

        private void UpdateQuests()
        {
            foreach (KeyValuePair<int, int> pair in weaponsUsage)
            {
                questUpdater.UpdateCriterionValue(QuestCriterion.UseSpecialWeapon_WeaponId, pair.Key, pair.Value);
            }
            weaponsUsage.Clear();
        }
    }
}

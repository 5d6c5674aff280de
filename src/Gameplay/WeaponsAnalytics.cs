using UnityEngine;

using Middle;

namespace Gameplay
{
    /// <summary>
    /// Sends a Weapon/Use event labelled with the weapon ID, for example "Weapon_3", each time the
    /// weapon chooser reports a use. A WeaponChooseController must be in the scene when Awake runs,
    /// or the subscription fails on null.
    /// </summary>
    public class WeaponsAnalytics : MonoBehaviour
    {
        private GALDETRO.Core.PlatformSpecific.IAnalytics analytics;

        private string weaponLabel;

        public void Awake()
        {
            analytics = GALDETRO.Core.PlatformSpecific.PlatformSpecificServicesProvider.Services.Analytics;

            WeaponChooseController weaponSelection = FindObjectOfType<WeaponChooseController>();
            weaponSelection.OnUseWeapon += WeaponChooseController_OnUseWeapon;
        }

        private void WeaponChooseController_OnUseWeapon(int weaponId)
        {
           analytics.SendEvent("Weapon", "Use", string.Format("Weapon_{0}", weaponId), 1);
        }
    }
}

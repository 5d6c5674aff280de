/*
 * The gravity field special weapon: dragged onto the map, it stays where it is dropped for its
 * activation time and slows the enemies inside it by its slow percentage while they are inside.
 */
using Parameter;
using UnityEngine;

namespace Gameplay
{
    public class GravityFieldController : DraggedWeaponController
    {
        // The slow is renewed every frame for this long, so it ends soon after an enemy leaves the field.
        const int SlowRefreshMiliSecond = 100;

        float timeLeft;

        protected override SpecialWeaponType Type { get { return SpecialWeaponType.GravityField; } }

        protected override void Use()
        {
            SingletonMonoBehaviour<WeaponChooseController>.Instance.OnUsedGravityField();
            timeLeft = WeaponParameter.Instance.GetWeaponActivationTime((int)Type) / 1000f;
        }

        void Update()
        {
            if (status != Status.Attacking)
            {
                return;
            }
            int slowPercent = WeaponParameter.Instance.GetWeaponSlowPercent((int)Type);
            foreach (EnemyModel enemy in EnemiesInRange(transform.position, aoe, isAttackAir))
            {
                enemy.SetSlow(BuffConstants.SlowCommon, SlowRefreshMiliSecond, slowPercent);
            }
            timeLeft -= Time.deltaTime;
            if (timeLeft <= 0)
            {
                Hide();
            }
        }
    }
}

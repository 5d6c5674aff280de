/*
 * The atomic bomb special weapon: dragged onto the map, it explodes where it is dropped after its
 * delay and damages every enemy in its area.
 */
using Parameter;

namespace Gameplay
{
    public class AtomicBoomController : DraggedWeaponController
    {
        protected override SpecialWeaponType Type { get { return SpecialWeaponType.AtomicBomb; } }

        protected override void Use()
        {
            SingletonMonoBehaviour<WeaponChooseController>.Instance.OnUsedGravityField();
            CustomInvoke(Explode, WeaponParameter.Instance.GetWeaponBeforeActiveTime((int)Type) / 1000f);
        }

        void Explode()
        {
            int damage = WeaponParameter.Instance.GetWeaponDamage((int)Type);
            foreach (EnemyModel enemy in EnemiesInRange(transform.position, aoe, isAttackAir))
            {
                enemy.ChangeHealth(damage, damage);
            }
            ShowExplosion(Type, transform.position);
            Hide();
        }
    }
}

/*
 * Freeze-arrow bullet: it reports fixed id 1 and level 4, returns itself to the extend-bullet pool
 * under FreezeArrow, and spawns the freeze effect as its explosion.
 */
using UnityEngine;

namespace Gameplay
{
    public class ExtendBulletIceController : BulletModel
    {
        protected override void GetIdLevelFolowName()
        {
            id = 1;
            level = 4;
        }

        protected override void PushToPool()
        {
            SpawnBullet.Current.PushExtendBullet(this, ExtendBulletType.FreezeArrow);
        }

        protected override GameObject SpawnExplosion()
        {
            var ef = SingletonMonoBehaviour<EffectSpawner>.Instance.Spawn(EffectKey.FreezeFx);
            return ef.gameObject;
        }
    }
}

/*
 * When CreateGlue is called, spawns a large glue effect on the bullet's current target for
 * activationTime, plus a smudge at the target's position with a random rotation.
 */
using UnityEngine;

namespace Gameplay
{
    public class TowerSkillCreateGlueBullet : MonoBehaviour
    {
        [SerializeField] private BulletModel bulletModel = null;
        [SerializeField] private float activationTime;

        private EffectsController effect;
        private EnemyModel enemy;

        public void CreateGlue()
        {
            enemy = bulletModel.enemyAttacking;
            effect = SingletonMonoBehaviour<EffectSpawner>.Instance.Spawn(EffectKey.GlueEffect_L);
            effect.GetComponent<GlueEffectController>().Init(enemy, activationTime);
            CreateSmudge();
        }

        void CreateSmudge()
        {
            EffectsController smudge = SingletonMonoBehaviour<EffectSpawner>.Instance.Spawn(EffectKey.Smudge2, enemy.transform.position,
                new Quaternion());
            // The integer overload of Random.Range excludes the maximum, so the angle is 0 to 359
            // degrees.
            smudge.transform.eulerAngles = new Vector3(0, 0, Random.Range(0, 360));
        }
    }
}

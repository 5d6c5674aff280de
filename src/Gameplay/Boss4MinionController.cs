/*
 * Pooled minion that flies from a spawn point to a tower and, when it finishes, debuffs that tower
 * and explodes. Init stores the buff data, starts the WildMover and subscribes to the tower's
 * events. If the tower is upgraded, target follows the new tower; if the tower is pooled, target
 * becomes null. OnFinishEvent applies the buff and a Boss1DamageObject marker only while target is
 * set, and it always explodes, which returns the minion to the pool. A gameplay reload also
 * returns it.
 */
using UnityEngine;

namespace Gameplay
{
    public class Boss4MinionController : GeneralPoolMember
    {
        [SerializeField] private int enemyID;
        public TowerModel target;
        [SerializeField] private float moveSpeed;
        [SerializeField] private Boss1DamageObject damageObjectPrototype;
        
        private string buffKey;
        private float durationTime;
        private float reduceDamagePercentage;
        
        private WildMover wildMover;

        private void Start()
        {
            // Subscribed once per instance and removed in OnDestroy, so reusing the minion from
            // the pool does not add the handler again.
            SingletonMonoBehaviour<GameplayManager>.Instance.OnReloadEvent += Instance_OnReloadEvent;
            wildMover = GetComponent<WildMover>();
        }

        public void Init(Transform originPosition, TowerModel target, string buffKey, float reduceDamagePercentage,
            float durationTime)
        {
            this.target = target;
            this.buffKey = buffKey;
            this.durationTime = durationTime;
            this.reduceDamagePercentage = reduceDamagePercentage;
            gameObject.SetActive(true);
            // Init can run on a newly activated object before its Start, so the mover is fetched
            // here as well.
            if (!wildMover)
            {
                wildMover = GetComponent<WildMover>();
            }
            wildMover.StartMoving(originPosition.position, target.transform.position);

            ListenToTargetEvents();
        }
        
        public void OnFinishEvent()
        {
            // Unity's bool conversion treats a destroyed tower as false, in addition to null.
            if (target)
            {
                CastSkill();
                Explosion();
            }
            else
            {
                Explosion();
            }
        }

        private void Instance_OnReloadEvent()
        {
            ReturnPool();
        }

        public void OnDestroy()
        {
            SingletonMonoBehaviour<GameplayManager>.Instance.OnReloadEvent -= Instance_OnReloadEvent;
        }

        void ListenToTargetEvents()
        {
            target.OnUpgrade += Target_OnUpgrade;
            target.OnReturnToPool += Target_OnReturnToPool;
        }

        void UnlistenToTargetEvents()
        {
            target.OnUpgrade -= Target_OnUpgrade;
            target.OnReturnToPool -= Target_OnReturnToPool;
        }

        void Target_OnReturnToPool(TowerModel obj)
        {
            UnlistenToTargetEvents();
            target = null;
        }

        void Target_OnUpgrade(TowerModel oldTower, TowerModel newTower)
        {
            UnlistenToTargetEvents();
            // The replacement tower takes over the pending debuff and the event subscriptions.
            target = newTower;
            ListenToTargetEvents();
        }

        void CastSkill()
        {
            bool isPositiveForTower = false;
            // The buff value is reduceDamagePercentage and it lasts durationTime; the marker
            // created next uses the same duration.
            target.BuffsHolder.AddBuff(buffKey, new Buff(isPositiveForTower, reduceDamagePercentage, durationTime),
                BuffStackLogic.ChooseMax, BuffStackLogic.ChooseMax);
            CastEffectToTower(target);
        }
        
        void CastEffectToTower(TowerModel tower)
        {
            var damagegeObject = GeneralObjectPool.Current.TakeInstanceByPrototype(damageObjectPrototype) as Boss1DamageObject;
            damagegeObject.gameObject.SetActive(true);
            damagegeObject.StartAt(tower, durationTime);
        }

        void Explosion()
        {
            GameObject explosionEffect = SingletonMonoBehaviour<SpawnBulletExplosionController>.Instance.GetExplosion(6);
            explosionEffect.gameObject.SetActive(true);
            explosionEffect.gameObject.transform.position = transform.position;
            EnemySoundManager.Current.PlaySkillSound(enemyID);
            ReturnPool();
        }
        
        void ReturnPool()
        {
            // If the tower was pooled, target is null and its handlers were already removed, so
            // they are never removed twice.
            if (target)
            {
                UnlistenToTargetEvents();
            }
            gameObject.SetActive(false);
            TryReturnToPool();
        }
    }
}

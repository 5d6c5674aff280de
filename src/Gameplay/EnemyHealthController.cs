/*
 * Tracks an enemy's health and armour and applies damage. ReduceHealth first rolls a dodge, then
 * takes damage from armour, scales what is left by damageRatio and subtracts it from health. Three
 * of its fields follow the enemy's BuffsHolder: dodge chance, armour and damageRatio. They are
 * updated through the buff-change event subscribed in Initialize. Update runs burning and toxic
 * damage through ReduceHealth every frame. OnAppear resets all per-life state because instances
 * come back from a pool.
 */
using GALDETRO.Core.Architecture;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Gameplay
{
    public class EnemyHealthController : EnemyController
    {
        [SerializeField]
        private OrderedEventDispatcher outOfHealthEvent;

        [Space]
        [SerializeField]
        private OrderedEventDispatcher onFirstHealthChangeEvent;

        [Space]
        [SerializeField]
        private OrderedEventDispatcher onHealthChangeEvent;
        [Space]
        [SerializeField]
        private OrderedEventDispatcher onOutOfArmorEvent;
        public event Action OnOutOfHealth;

        /// <summary>
        /// Buff keys whose summed value becomes the armour amount.
        /// </summary>
        private readonly List<string> armorBuffKeys = new List<string>()
{
            "PerfectDefense"
};



        /// <summary>
        /// Buff values under these keys are damage per second, summed and scaled by frame time.
        /// </summary>
        private readonly List<string> overtimeDamageBuffKeys = new List<string>()
{
            "Burning",
            "DamgOverTimeToxic",
};

        private readonly List<string> dodgeBuffKeys = new List<string>()
{
            "Dodge",
};

        private readonly List<string> reduceReceiveDamageBuffKeys = new List<string>()
{
            "ReduceReceiveDamage",
};
        private float currentHealth;
        private bool hasHealthChanged;
        private float originHealth;

        /// <summary>
        /// The out-of-health event and dispatcher fire only when health drops to 0 or below and
        /// OnOutOfHealth has at least one subscriber. Otherwise neither fires.
        /// </summary>
        public float CurrentHealth
        {
            get { return currentHealth; }
            private set
            {
                currentHealth = value;

                if (currentHealth <= 0 && OnOutOfHealth != null)
                {
                    OnOutOfHealth();
                    outOfHealthEvent.Dispatch();
                }
            }
        }

        private float currentArmor;

        public float CurrentArmor
        {
            get { return currentArmor; }
            private set { currentArmor = value; }
        }

        private float originArmor;

        public float OriginArmor
        {
            get { return originArmor; }
            private set { originArmor = value; }
        }

        /// <summary>
        /// Dodge chance as a percentage in the range 0–100. It is compared against a roll from 0 to
        /// 99.
        /// </summary>
        private float ignoreDamgeChance = 0;

        /// <summary>
        /// Multiplier on incoming damage. It is 1 by default, and a ReduceReceiveDamage buff of 70
        /// makes it 0.7.
        /// </summary>
        private float damageRatio = 1;

        /// <summary>
        /// For example, 50 health out of 200 gives 25.
        /// </summary>
        public float CurrentHealthPercentage
        {
            get { return (currentHealth / originHealth) * 100; }
        }

        /// <summary>
        /// A pooled enemy keeps the previous life's values, so health, dodge, armour, damageRatio
        /// and the first-hit flag are reset on every appearance.
        /// </summary>
        public override void OnAppear()
        {
            base.OnAppear();

            originHealth = EnemyModel.OrginalParameter.health;
            CurrentHealth = originHealth;
            ignoreDamgeChance = 0;
            OriginArmor = 0;
            CurrentArmor = 0;
            damageRatio = 1;
            EnemyModel.ResetArmorBar();
            hasHealthChanged = false;
        }

        /// <summary>
        /// EnemyModel must be assigned before this runs, because the buff event is reached through
        /// it.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            EnemyModel.BuffsHolder.OnBuffValueChanged += BuffsHolder_OnBuffValueChanged;
        }

        /// <summary>
        /// Moves health towards the maximum by up to amount without passing it. This assigns the
        /// field directly, so the out-of-health check in the property setter is not run.
        /// </summary>
        public void RestoreHealth(float amount)
        {
            currentHealth = Mathf.MoveTowards(currentHealth, originHealth, amount);
        }

        public void AddHealth(float amount)
        {
            CurrentHealth += amount;
        }

        /// <summary>
        /// The early return stops an enemy that is already dead from taking more damage or firing
        /// events again. With a ratio of 1, 50 damage against 20 armour leaves 30 remaining. Armour
        /// falls to -30 and is clamped to 0, and health loses 30.
        /// </summary>
        public void ReduceHealth(float amount)
        {
            if (CurrentHealth <= 0)
            {
                return;
            }

            if (ShouldIgnoreDamage())
            {
                // A dodged hit shows a green "miss" message and skips armour and health entirely.
                var bloodMsg = SingletonMonoBehaviour<PoolBloodMsgController>.Instance.Get();
                bloodMsg.Init(EnemyModel.CachedPosition, "miss", Color.green);
                return;
            }

            var remainDamage = amount;

            if (CurrentArmor > 0)
            {
                remainDamage -= (CurrentArmor / damageRatio);
                CurrentArmor -= amount * damageRatio;
                CurrentArmor = Mathf.Clamp(CurrentArmor, 0, 9999999f);
                EnemyModel.UpdateArmor();

                if (currentArmor <= 0)
                {
                    onOutOfArmorEvent.Dispatch();
                }
            }

            if(remainDamage > 0)
            {
                CurrentHealth -= (remainDamage * damageRatio);

                if (Singleton<TestConfig>.Instance.ViewBloodNumber)
                {
                    var bloodMsg = SingletonMonoBehaviour<PoolBloodMsgController>.Instance.Get();
                    // The number shown is the full incoming amount times the ratio, taken before
                    // armour absorbed any of it.
                    bloodMsg.Init(EnemyModel.CachedPosition, -(int)(amount * damageRatio));
                }

                // The first-health-change event fires once per life. OnAppear and OnReturnPool
                // clear the flag.
                if (!hasHealthChanged)
                {
                    onFirstHealthChangeEvent.Dispatch();
                    hasHealthChanged = true;
                }

                onHealthChangeEvent.Dispatch();
            }
        }

        private BuffsHolder buffsHolder;

        /// <summary>
        /// Caches the buff holder for per-frame use, so EnemyModel must already be set when Awake
        /// runs.
        /// </summary>
        public void Awake()
        {
            buffsHolder = EnemyModel.BuffsHolder;
        }

        public void Update()
        {
            UpdateOvertimeDamage();
        }

        private bool ShouldIgnoreDamage()
        {
            // For example, a chance of 30 matches rolls 0–29, so 30 of the 100 possible rolls
            // count as a miss.
            return UnityEngine.Random.Range(0, 100) < ignoreDamgeChance;
        }

        /// <summary>
        /// Burning at 10 per second over a 0.02 s frame adds 0.2. Because the total goes through
        /// ReduceHealth, dodge and armour also apply to damage over time.
        /// </summary>
        private void UpdateOvertimeDamage()
        {
            float value;
            var amount = 0f;

            for (int i = 0; i < overtimeDamageBuffKeys.Count; i++)
            {
                if (buffsHolder.TryGetBuffValue(overtimeDamageBuffKeys[i], out value))
                {
                    amount += value * Time.deltaTime;
                }
            }

            if (amount > 0)
            {
                ReduceHealth(amount);
            }
        }

        /// <summary>
        /// A key can belong to several lists, so each category is checked on its own and not as an
        /// else-if chain.
        /// </summary>
        private void BuffsHolder_OnBuffValueChanged(string buffKey, bool added)
        {
            if (dodgeBuffKeys.Contains(buffKey))
            {
                ApplyBuffDodge();
            }

            if (armorBuffKeys.Contains(buffKey))
            {
                ApplyBuffArmor();
            }

            if (reduceReceiveDamageBuffKeys.Contains(buffKey))
            {
                ApplyBuffReduceReceiveDamage();
            }
        }

        private void ApplyBuffDodge()
        {
            ignoreDamgeChance = EnemyModel.BuffsHolder.GetBuffsValue(dodgeBuffKeys);
        }

        /// <summary>
        /// Any change to the armour buff refills current armour to the new full value. The
        /// out-of-armour event fires only when armour goes from positive to zero, such as when the
        /// buff is removed.
        /// </summary>
        private void ApplyBuffArmor()
        {
            var oldCurrentArmor = currentArmor;
            OriginArmor = EnemyModel.BuffsHolder.GetBuffsValue(armorBuffKeys);
            CurrentArmor = OriginArmor;
            EnemyModel.UpdateArmor();

            if (currentArmor <= 0 && oldCurrentArmor > 0)
            {
                onOutOfArmorEvent.Dispatch();
                EnemyModel.UpdateArmor();
            }
        }

        /// <summary>
        /// The buff value is treated as a percentage kept, so 70 gives 0.7. A total of 0 returns
        /// the ratio to 1 and not to 0.
        /// </summary>
        private void ApplyBuffReduceReceiveDamage()
        {
            if (EnemyModel.BuffsHolder.GetBuffsValue(reduceReceiveDamageBuffKeys) != 0)
            {
                damageRatio = EnemyModel.BuffsHolder.GetBuffsValue(reduceReceiveDamageBuffKeys) / 100.0f;
            }
            else
            {
                damageRatio = 1;
            }
        }

        /// <summary>
        /// Clears the first-hit flag so the next life of this pooled instance fires the
        /// first-health-change event again.
        /// </summary>
        public override void OnReturnPool()
        {
            base.OnReturnPool();
            hasHealthChanged = false;
        }
    }
}

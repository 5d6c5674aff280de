/*
 * Applies tower debuff visuals by checking which buff keys a holder carries. A damage-decrement
 * buff takes an effect object from the general pool, activates it and starts it on the tower. The
 * buff's value is used as the effect's duration.
 */
using GALDETRO.Core.Architecture.Pool;
using UnityEngine;

namespace Gameplay
{
    public class EffectToTowerSpawner : SingletonMonoBehaviour<EffectToTowerSpawner>
    {
        [SerializeField]
        private Boss1DamageObject towerDecreaseDamageEffect;

        public void CastEffect(TowerModel towerModel, BuffsHolder buffsholder)
        {
            // The two checks are independent, so a holder with both keys goes through both
            // branches.
            if (buffsholder.ContainsBuffKey("DamageDecrementCommon"))
            {
                CastEffect_DamageDecrement(towerModel, buffsholder);
            }

            if (buffsholder.ContainsBuffKey("Silent"))
            {
                CastEffect_Silent(towerModel, buffsholder);
            }
        }

        void CastEffect_DamageDecrement(TowerModel towerModel, BuffsHolder buffsholder)
        {
            float effectDuration = GetEffectDuration(buffsholder, "DamageDecrementCommon");
            // The instance comes from GeneralObjectPool.Current, so that pool's Awake must already
            // have run.
            var instance = GeneralObjectPool.Current.TakeInstanceByPrototype(towerDecreaseDamageEffect) as Boss1DamageObject;
            instance.gameObject.SetActive(true);
            instance.StartAt(towerModel, effectDuration);
        }

        void CastEffect_Silent(TowerModel towerModel, BuffsHolder buffsholder)
        {
            float effectDuration = GetEffectDuration(buffsholder, "Silent");
        }

        float GetEffectDuration(BuffsHolder buffsholder, string buffKey)
        {
            float effectDuration = 0f;
            // The duration is whatever TryGetBuffValue returns for the same key the caller
            // checked.
            buffsholder.TryGetBuffValue(buffKey, out effectDuration);
            return effectDuration;
        }
    }
}

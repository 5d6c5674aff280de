/*
 * Spawned effect of the neutralizing device. Init places it, stores the area radius and skill
 * delay, and starts a coroutine that acts once on every active enemy within the radius of the
 * spawn point. For each enemy in range it removes buffs and sends a StopSkillImmediately message.
 * It then waits for the activation time and destroys its own GameObject.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Gameplay
{
    public class NeutralizingDeviceAction : MyCustom.CustomMonoBehaviour
    {
        private float cooldownIncreaseTime;
        private float aoe = 1f;

        public void Init(Vector3 _appearPos, float _activationTime, float _cooldownIncreaseTime, float _aoe)
        {
            transform.position = _appearPos;
            this.aoe = _aoe;
            this.cooldownIncreaseTime = _cooldownIncreaseTime;
            Resize();
            StartCoroutine(IEUpdateNeutralizingDeviceAttack(_appearPos, _activationTime));

            //Play sound
            if (Middle.Config.Instance.Sound)
            {
                GetComponent<AudioSource>().Play();
            }
        }

        private void Hide()
        {
            Destroy(gameObject);
        }

        IEnumerator IEUpdateNeutralizingDeviceAttack(Vector3 attackPosition, float neutralizingDeviceCountTime)
        {
            List<EnemyModel> listEnemy = GameData.Instance.listActiveEnemy;
            EnemyModel enemy = null;
            // Walks the active enemy list from the end and compares squared distances with aoe
            // squared, which avoids a square root.
            for (int i = listEnemy.Count - 1; i >= 0; i--)
            {
                enemy = listEnemy[i];
                if (DistanceSqr(attackPosition, enemy.gameObject) < aoe * aoe)
                {
                    enemy.BuffsHolder.RemoveBuffs(true);
                    // The delay is truncated to an int; for example, 2.5 is sent as 2. Enemies
                    // with no StopSkillImmediately handler are skipped without error.
                    enemy.SendMessage("StopSkillImmediately", (int)cooldownIncreaseTime, SendMessageOptions.DontRequireReceiver);
                    Debug.Log(enemy + "Send messege");
                }
            }
            // The enemy check runs only once, at spawn; the wait only keeps the effect alive for
            // the activation time before it is destroyed.
            yield return new WaitForSeconds(neutralizingDeviceCountTime);
            StopCoroutine(IEUpdateNeutralizingDeviceAttack(attackPosition, neutralizingDeviceCountTime));
            Hide();
        }

        private float DistanceSqr(Vector3 position, GameObject enemy)
        {
            // A destroyed or missing enemy GameObject gives 1000, which counts as out of range
            // unless aoe exceeds about 31.6.
            float result = 1000;
            if (enemy != null)
                result = (position - enemy.transform.position).sqrMagnitude;
            return result;
        }

        private void Resize()
        {
        }
    }
}

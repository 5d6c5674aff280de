/*
 * Shows a pooled sprite over a tower while a debuff lasts, then fades it out and returns it to the
 * pool. StartAt places the sprite and starts a timer that begins the fade fadeOutTime before the
 * duration ends. If the tower loses the matching buff, the timer is cut short and the fade starts
 * at once. Finish is the only exit: it drops both tower subscriptions, deactivates the object and
 * pushes it back to the pool. Finish also runs if the tower itself is pooled first.
 */
using System.Collections;
using UnityEngine;

namespace Gameplay
{
    public class Boss1DamageObject : GeneralPoolMember
    {
        [SerializeField]
        private SpriteRenderer spriteRenderer;
        [SerializeField]
        private TowerModel towerModel;
        [SerializeField]
        [Space(10)]
        private bool disappearWhenBuffGetRemoved;
        [SerializeField]
        [BuffKey(BuffKeyAttribute.KeyType.ToTower)]
        private string buffKey;
        [SerializeField]
        private float fadeOutTime = 0.5f;

        Coroutine stayCoroutine;
        bool isFadingOut;

        public void StartAt(TowerModel towerModel, float duration)
        {
            this.towerModel = towerModel;
            transform.position = towerModel.transform.position;
            // Subtracting the fade keeps the total lifetime equal to duration. With duration 3 and
            // fadeOutTime 0.5, the sprite stays for 2.5 s and then fades for 0.5 s.
            stayCoroutine = StartCoroutine(Stay(duration - fadeOutTime));

            towerModel.OnReturnToPool += TowerModel_OnReturnToPool;
            isFadingOut = false;

            ListenToBuffsHolderEvent();
        }

        void ListenToBuffsHolderEvent()
        {
            towerModel.BuffsHolder.OnBuffValueChanged += BuffsHolder_OnBuffValueChanged;
        }

        void RemoveBuffsHolderListener()
        {
            towerModel.BuffsHolder.OnBuffValueChanged -= BuffsHolder_OnBuffValueChanged;
        }

        void BuffsHolder_OnBuffValueChanged(string buffKey, bool added)
        {
            // Only removals of the configured key matter; other buff changes on the same tower are
            // ignored.
            if (added) return;

            if (buffKey == this.buffKey)
            {
                StopCoroutine(stayCoroutine);
                // A later removal event during the fade must not start a second fade.
                if (!isFadingOut)
                {
                    StartCoroutine(FadeOut());
                }
            }
        }

        void TowerModel_OnReturnToPool(TowerModel towerModel)
        {
            towerModel.OnReturnToPool -= TowerModel_OnReturnToPool;
            Finish();
        }

        void Finish()
        {
            towerModel.OnReturnToPool -= TowerModel_OnReturnToPool;
            RemoveBuffsHolderListener();
            gameObject.SetActive(false);
            Pool.PushInstance(this);
        }

        IEnumerator Stay(float duration)
        {
            yield return new WaitForSeconds(duration);
            StartCoroutine(FadeOut());
        }

        IEnumerator FadeOut()
        {
            Color color = spriteRenderer.color;
            color.a = 1;
            spriteRenderer.color = color;
            isFadingOut = true;
            // Alpha falls by 1/fadeOutTime per second, so going from 1 to 0 takes fadeOutTime
            // seconds.
            float alphaSpeed = 1 / fadeOutTime;

            while (color.a > 0)
            {
                color.a = Mathf.MoveTowards(color.a, 0, alphaSpeed * Time.deltaTime);
                spriteRenderer.color = color;
                yield return new WaitForEndOfFrame();
            }

            Finish();
            // These lines still run after Finish because there is no yield in between, so the
            // pooled instance is opaque again for its next StartAt.
            color.a = 1;
            spriteRenderer.color = color;
        }
    }
}

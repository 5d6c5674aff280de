/*
 * A floating number over a hit enemy: the damage taken (doubled and marked on a critical hit) or a
 * word such as "miss" in a colour. It rises for its duration, then goes back to its pool.
 */
using DG.Tweening;
using UnityEngine;

namespace Gameplay
{
    public class BloodMsgController : MonoBehaviour
    {
        [SerializeField]
        private TextMesh textMesh;

        [SerializeField]
        private Color damageColor = Color.red;

        [SerializeField]
        private Color criticalColor = Color.yellow;

        [SerializeField]
        private float duration = 0.8f;

        [SerializeField]
        private float rise = 0.5f;

        public void Init(Vector3 position, int amount)
        {
            Init(position, amount.ToString(), damageColor);
        }

        public void Init(Vector3 position, int amount, bool isCritical)
        {
            Init(position, amount + (isCritical ? "!" : ""), isCritical ? criticalColor : damageColor);
        }

        public void Init(Vector3 position, string text, Color color)
        {
            transform.position = position;
            textMesh.text = text;
            textMesh.color = color;
            transform.DOKill();
            transform.DOMove(position + Vector3.up * rise, duration).OnComplete(ReturnPool);
        }

        private void ReturnPool()
        {
            SingletonMonoBehaviour<PoolBloodMsgController>.Instance.Push(this);
        }
    }
}

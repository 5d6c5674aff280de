/*
 * Shows a money amount in a text field. When money is added, it also adds the amount to
 * GameData.Money and pulses the object's scale.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Gameplay
{
    public class MoneyController : MonoBehaviour
    {
        [SerializeField] private Text moneyMessage;

        public void ShowMoney(int money)
        {
            moneyMessage.text = money.ToString();
        }

        public void AddMoney(int amount)
        {
            ShowMoney(amount);
            AnimationAddMoney(amount);
        }
        
        void AnimationAddMoney(int bonusMoneyValue)
        {
            GameData.Instance.Money += bonusMoneyValue;
            
            var sequence = DOTween.Sequence();
    		
            // The scale grows from its rest size of 1 to 1.3 in 0.2 s and returns to 1 in 0.1 s,
            // also when a pulse starts while the last one runs.
            sequence.Append(transform.DOScale(Vector3.one * 1.3f, 0.2f));
            sequence.Append(transform.DOScale(Vector3.one, 0.1f));
        }
    }
}

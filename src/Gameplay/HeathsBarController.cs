/*
 * Shows lives as the first N of a list of icons and makes them blink once lives fall to
 * dangerHeath or below. The count is clamped to the range from 0 to the icon count, and icons past
 * it are hidden with their tweens killed. Blinking stops only when lives return to the full icon
 * count, which resets every icon to opaque white.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Gameplay
{
    public class HeathsBarController : MonoBehaviour
    {
        public int heath = 0;
        public List<GameObject> heathsItem;
        
        
        /// <summary>
        /// Only icons whose index is below both dangerHeath and the current lives blink; for
        /// example, dangerHeath 5 with 3 lives makes icons 0 to 2 blink.
        /// </summary>
        [SerializeField] private int dangerHeath = 5;
        
        /// <summary>
        /// Keeps a second set of looping fades from being stacked on the same icons.
        /// </summary>
        private bool isAnimationRunning = false;
        
        [ContextMenu("ShowHeath")]
        public void ShowHeath(int heath)
        {
            this.heath = heath;
            if (heath <= dangerHeath && !isAnimationRunning)
            {
                AnimationWarning();
            }
            ShowHeath();
        }

        private void AnimationWarning()
        {
            for (int i = 0; i < dangerHeath; i++)
            {
                if (i < heath)
                {
                    // Loops forever (-1), fading alpha to 0 and back on unscaled time; only the
                    // DOKill calls in ShowHeath stop it.
                    heathsItem[i].GetComponent<Image>().DOFade(0f, 0.5f).SetEase(Ease.InQuint).SetLoops(-1, LoopType.Yoyo).SetUpdate(true);
                }
            }
            isAnimationRunning = true;
        }

        private void ShowHeath()
        {
            if (heath > heathsItem.Count)
            {
                heath = heathsItem.Count;
            } 
            if (heath < 0)
            {
                heath = 0;
            }
            for (int i = 0; i < heath; i++)
            {
               heathsItem[i].SetActive(true);
            }
            if (heath < heathsItem.Count)
            {
                for (int i = heath; i < heathsItem.Count; i++)
                {
                    heathsItem[i].GetComponent<Image>().DOKill();
                    heathsItem[i].SetActive(false);
                }
            }
            
            if (heath == heathsItem.Count)
            {
                foreach (var item in heathsItem)
                {
                    item.GetComponent<Image>().DOKill();
                    item.GetComponent<Image>().color = Color.white;
                }
                isAnimationRunning = false;
            }
            
        }

        [ContextMenu("Add")]
        private void Add()
        {
            foreach (Transform child in transform)
            {
                heathsItem.Add(child.gameObject);
            }
        }
    }
}

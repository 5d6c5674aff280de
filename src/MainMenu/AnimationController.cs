/*
 * Animations of a title screen button. ButtonOpen pops the button in from its hidden scale to its
 * full size.
 */
using DG.Tweening;
using UnityEngine;

namespace MainMenu
{
    public class AnimationController : MonoBehaviour
    {
        [SerializeField]
        float duration = 0.3f;

        public void ButtonOpen()
        {
            transform.DOKill();
            transform.localScale = Vector3.zero;
            transform.DOScale(Vector3.one, duration).SetEase(Ease.OutBack);
        }
    }
}

// Stand-in for DOTween Pro's DOTweenAnimation component: one tween set up in the inspector, built on Awake, played and paused by DOPlay/DOPause.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>
    /// On Awake builds the tween named by <c>animationType</c> on its own object (Fade: its Graphic, else its
    /// SpriteRenderer) towards <c>endValueV3</c> or <c>endValueFloat</c>, with the ease, loops and update type
    /// set here; it starts paused unless <c>autoPlay</c>.
    /// </summary>
    public class DOTweenAnimation : MonoBehaviour
    {
        public enum AnimationType { None, Move, LocalMove, Scale, Fade }

        public AnimationType animationType;
        public float duration = 1f;
        public Ease easeType = Ease.OutQuad;
        public int loops = 1;
        public LoopType loopType;
        public bool isIndependentUpdate;
        public bool autoPlay = true;
        public Vector3 endValueV3;
        public float endValueFloat;
        [NonSerialized] public Tween tween;

        void Awake()
        {
            switch (animationType)
            {
                case AnimationType.Move: tween = transform.DOMove(endValueV3, duration); break;
                case AnimationType.LocalMove: tween = transform.DOLocalMove(endValueV3, duration); break;
                case AnimationType.Scale: tween = transform.DOScale(endValueV3, duration); break;
                case AnimationType.Fade:
                    Graphic graphic = GetComponent<Graphic>();
                    tween = graphic != null ? graphic.DOFade(endValueFloat, duration) : GetComponent<SpriteRenderer>().DOFade(endValueFloat, duration);
                    break;
                default: return;
            }
            tween.SetEase(easeType).SetLoops(loops, loopType).SetUpdate(isIndependentUpdate);
            tween.playing = autoPlay;
        }

        public void DOPlay()
        {
            if (tween != null) tween.playing = true;
        }

        public void DOPause()
        {
            if (tween != null) tween.playing = false;
        }
    }
}

/*
 * Switches DOTween's manager component on or off; disabling it stops Unity from calling its update
 * methods.
 */
using UnityEngine;
using DG.Tweening.Core;

namespace Test
{
    public class ObjectSwitcherForDOTweenComponent : IObjectSwitcher
    {
        private DOTweenComponent tweenManager;
        public DOTweenComponent TweenManager
        {
            get
            {
                // The lookup is cached, and repeated after the component is destroyed because a
                // destroyed Unity object compares equal to null.
                if (this.tweenManager == null)
                {
                    this.tweenManager = FindObjectOfType<DOTweenComponent>();
                }

                return this.tweenManager;
            }
        }

        public override bool CurrentState
        {
            get
            {
                // Reports off when no manager exists in the scene.
                return this.TweenManager != null && this.TweenManager.enabled;
            }
        }

        public override string DisplayName
        {
            get
            {
                return "DOTweenManager";
            }
        }

        public override void SetState(bool isOn)
        {
            if (this.TweenManager != null)
            {
                this.TweenManager.enabled = isOn;
            }
        }
    }
}

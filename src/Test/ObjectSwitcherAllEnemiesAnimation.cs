/*
 * Turns the rendering of every Spine skeleton in the scene on or off together.
 */
using Spine.Unity;
using UnityEngine;

namespace Test
{
    public class ObjectSwitcherAllEnemiesAnimation : IObjectSwitcher
    {
        private SkeletonRenderer[] skeletonRenderers;

        public override bool CurrentState
        {
            get
            {
                // Only the first renderer is sampled; if none was found, the state reads as off.
                if (skeletonRenderers == null || skeletonRenderers.Length == 0)
                {
                    return false;
                }

                return skeletonRenderers[0].enabled;
            }
        }

        public override string DisplayName
        {
            get
            {
                return "ObjectSwitcherAllEnemiesAnimation";
            }
        }

        public override void SetState(bool isOn)
        {
            foreach (var skeletonRenderer in skeletonRenderers)
            {
                skeletonRenderer.enabled = isOn;
            }
        }

        public override void OnRefresh()
        {
            // FindObjectsOfType skips inactive objects, and renderers spawned after this call are
            // not affected until the next refresh.
            skeletonRenderers = FindObjectsOfType<SkeletonRenderer>();
        }
    }
}

// Stand-in for spine-unity's components: SkeletonDataAsset, SkeletonRenderer and SkeletonAnimation keep their skeleton and animation state.
using System;
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonDataAsset : ScriptableObject
    {
        SkeletonData skeletonData;

        public SkeletonData GetSkeletonData(bool quiet)
        {
            return skeletonData ?? (skeletonData = new SkeletonData());
        }
    }

    public class SkeletonRenderer : MonoBehaviour
    {
        public SkeletonDataAsset skeletonDataAsset;
        [NonSerialized] public Skeleton skeleton = new Skeleton();
    }

    public class SkeletonAnimation : SkeletonRenderer
    {
        /// <summary>Whether the animation set through AnimationName loops.</summary>
        public bool loop;
        AnimationState stateValue;

        public AnimationState state
        {
            get { return stateValue ?? (stateValue = new AnimationState(skeletonDataAsset != null ? skeletonDataAsset.GetSkeletonData(false) : null)); }
        }

        /// <summary>The animation on track 0.</summary>
        public string AnimationName
        {
            get
            {
                TrackEntry entry = state.GetCurrent(0);
                return entry != null ? entry.Animation.name : null;
            }
            set { state.SetAnimation(0, value, loop); }
        }
    }
}

/*
 * Extension contracts over the Spine runtime. One covers components that hold skeleton data and a
 * skeleton, one covers an animation state, and one covers animated skeletons that raise
 * bone-update events around LateUpdate.
 */
namespace Spine.Unity
{
    public delegate void UpdateBonesDelegate(ISkeletonAnimation animatedSkeletonComponent);

    public interface ISkeletonComponent
    {
        SkeletonDataAsset SkeletonDataAsset { get; }
        Skeleton Skeleton { get; }
    }

    public interface IAnimationStateComponent
    {
        AnimationState AnimationState { get; }
    }

    public interface ISkeletonAnimation
    {
        /// <summary>
        /// All three events share UpdateBonesDelegate, which passes along the skeleton animation
        /// that raised the event.
        /// </summary>
        event UpdateBonesDelegate UpdateLocal;
        event UpdateBonesDelegate UpdateWorld;
        event UpdateBonesDelegate UpdateComplete;

        void LateUpdate();
        Skeleton Skeleton { get; }
    }
}

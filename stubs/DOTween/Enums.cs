// Stand-in for DOTween's enums and delegates: ease types, loop types, path types and modes, callbacks.
namespace DG.Tweening
{
    /// <summary>The curve a tween's progress follows; Unset takes the default (OutQuad).</summary>
    public enum Ease
    {
        Unset, Linear,
        InSine, OutSine, InOutSine,
        InQuad, OutQuad, InOutQuad,
        InCubic, OutCubic, InOutCubic,
        InQuart, OutQuart, InOutQuart,
        InQuint, OutQuint, InOutQuint,
        InExpo, OutExpo, InOutExpo,
        InCirc, OutCirc, InOutCirc,
        InElastic, OutElastic, InOutElastic,
        InBack, OutBack, InOutBack,
        InBounce, OutBounce, InOutBounce
    }

    /// <summary>Restart jumps back to the start each loop, Yoyo plays every other loop backwards, Incremental adds the change again each loop.</summary>
    public enum LoopType { Restart, Yoyo, Incremental }

    /// <summary>Linear goes straight between the waypoints, CatmullRom along a smooth curve through them.</summary>
    public enum PathType { Linear, CatmullRom }

    /// <summary>How SetLookAt turns the target: not at all, fully in 3D, or about the z axis with its up (TopDown2D) or right (Sidescroller2D) axis along the path.</summary>
    public enum PathMode { Ignore, Full3D, TopDown2D, Sidescroller2D }

    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T value);
}

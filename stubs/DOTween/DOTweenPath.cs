// Stand-in for DOTween Pro's DOTweenPath component: waypoints set in the inspector and the path tween built from them on Awake.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// On Awake builds <c>tween</c>: its own transform along <c>wps</c> (world points, starting from where it
    /// stands) in <c>duration</c> seconds; it starts paused unless <c>autoPlay</c>. Other scripts read
    /// <c>wps</c> and the tween's PathLength.
    /// </summary>
    public class DOTweenPath : MonoBehaviour
    {
        public List<Vector3> wps = new List<Vector3>();
        public float duration = 1f;
        public PathType pathType;
        public bool autoPlay = true;
        [System.NonSerialized] public Tween tween;

        void Awake()
        {
            tween = transform.DOPath(wps.ToArray(), duration, pathType);
            tween.playing = autoPlay;
        }
    }
}

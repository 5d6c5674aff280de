// Stand-in for DOTween's manager component (on the "[DOTween]" object): tweens move only while it is enabled.
using UnityEngine;

namespace DG.Tweening.Core
{
    public class DOTweenComponent : MonoBehaviour
    {
    }
}

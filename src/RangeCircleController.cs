/*
 * The circle that shows a tower's attack range; Size is the range it is drawn at.
 */
using UnityEngine;

public class RangeCircleController : MonoBehaviour
{
    public float Size { get; set; }
}

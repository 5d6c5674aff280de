/*
 * The circle that shows a tower's attack range: setting Size, the range, scales the circle sprite
 * so that its radius is that range.
 */
using UnityEngine;

public class RangeCircleController : MonoBehaviour
{
    public float Size
    {
        set
        {
            float scale = 2 * value / GetComponent<SpriteRenderer>().sprite.bounds.size.x;
            transform.localScale = new Vector3(scale, scale, 1);
        }
    }
}

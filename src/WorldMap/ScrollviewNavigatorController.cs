/*
 * Two cooperating NGUI scroll helpers. The navigator button pushes the scroll view's SpringPanel
 * target by direction × streng along x and enables the spring. UIScrollViewController clamps that
 * target to its xMin..xMax range every frame, so pushes cannot carry the view past the bounds.
 */
using UnityEngine;

namespace WorldMap
{
    using UnityEngine;

    public class ScrollviewNavigatorController : MonoBehaviour
    {
        [SerializeField]
        private UIScrollView uIScrollView;

        [SerializeField]
        private float direction;
        [SerializeField]
        private float streng;

        private Vector3 movement;
        private SpringPanel springPanel;

        private void Start()
        {
            movement = new Vector3();
            // For example, direction -1 and streng 10 move the target 10 units left on each press.
            movement.Set(direction * streng, 0, 0);
        }

        public void Move()
        {
            SingletonMonoBehaviour<UISoundManager>.Instance.PlayClick();
            if(springPanel == null)
            {
                // Looked up on the first Move and then cached. A SpringPanel must already be on
                // the scroll view, or the next line throws.
                springPanel = uIScrollView.GetComponent<SpringPanel>();
            }
            springPanel.GetComponent<SpringPanel>().target.x += movement.x;
            // Enabling the SpringPanel makes it animate the view toward the updated target.
            springPanel.GetComponent<SpringPanel>().enabled = true;
        }
    }
}

/// <summary>
/// Sits on the scroll view next to its SpringPanel and limits where any spring motion can end up
/// along x.
/// </summary>
public class UIScrollViewController : MonoBehaviour
{
    [SerializeField]
    private int xMin;

    [SerializeField]
    private int xMax;

    private SpringPanel springPanel;

    private void Start()
    {
        springPanel = GetComponent<SpringPanel>();
    }

    private void Update()
    {
        if (springPanel == null)
        {
            springPanel = GetComponent<SpringPanel>();
        }
        // Runs each frame, so a target pushed out of range is pulled back before the spring
        // settles.
        springPanel.target.x = Mathf.Clamp(springPanel.target.x, xMin, xMax);
    }
}

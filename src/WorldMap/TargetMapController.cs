/*
 * Stretches four guide line sprites from their own positions out to the screen edges. This runs
 * every frame, and in the editor when the object is selected. Each length is the world distance to
 * the edge taken from UIRootController's left-bottom or right-top corner, scaled by 100 and
 * truncated to int. A negative result becomes 0; otherwise 2 is added. Only the axis along the
 * line changes, and the other dimension is kept.
 */
namespace WorldMap
{
    using Data;
    using Middle;
    using MyCustom;
    using GALDETRO.Core;
    using GALDETRO.Core.PlayerData;
    using UnityEngine;

    public class TargetMapController : MonoBehaviour
    {
        [SerializeField]
        private UISprite horizontalRightLine;

        [SerializeField]
        private UISprite horizontalLeftLine;

        [SerializeField]
        private UISprite verticalUpLine;

        [SerializeField]
        private UISprite verticalDownLine;

        private void Update()
        {
            UpdateLineSize();
        }

        /// <summary>
        /// Keeps the lines sized in the editor view while the object is selected.
        /// </summary>
        public void OnDrawGizmosSelected()
        {
            UpdateLineSize();
        }

        [ContextMenu("UpdateLineSize")]
        private void UpdateLineSize()
        {
            UpdateHorizontalLeftLine();
            UpdateHorizontalRightLine();
            UpdateVerticalUpLine();
            UpdateVerticalDownLine();
        }

        private void UpdateHorizontalLeftLine()
        {
            // For example, a line at x = -1.5 with the left edge at -4 gives 250, then 252. The
            // int cast truncates toward zero, so a tiny overshoot such as -0.004 units gives 0 and
            // then 2.
            int width = (int)(100f * (horizontalLeftLine.transform.position.x -
                                      SingletonMonoBehaviour<UIRootController>.Instance.GetLeftBottomPosition().x));
            if (width < 0)
            {
                width = 0;
            }
            else
            {
                width += 2;
            }
            horizontalLeftLine.SetDimensions(width, horizontalLeftLine.height);
        }

        private void UpdateHorizontalRightLine()
        {
            // Same rule mirrored: the right edge minus the line's x, so the line extends rightward
            // to the screen edge.
            int width = (int)(100f * (SingletonMonoBehaviour<UIRootController>.Instance.GetRightTopPosition().x -
                                      horizontalRightLine.transform.position.x));
            if (width < 0)
            {
                width = 0;
            }
            else
            {
                width += 2;
            }
            horizontalRightLine.SetDimensions(width, horizontalRightLine.height);
        }

        private void UpdateVerticalUpLine()
        {
            // Vertical version, using the top edge y minus the line's y, which sets the height
            // instead of the width.
            int height = (int)(100f * (SingletonMonoBehaviour<UIRootController>.Instance.GetRightTopPosition().y -
                                       verticalUpLine.transform.position.y));
            if (height < 0)
            {
                height = 0;
            }
            else
            {
                height += 2;
            }
            verticalUpLine.SetDimensions(verticalUpLine.width, height);
        }

        private void UpdateVerticalDownLine()
        {
            // Downward line, using the line's y minus the bottom edge y, with the same clamp and
            // +2 padding.
            int height = (int)(100f * (verticalDownLine.transform.position.y -
                                       SingletonMonoBehaviour<UIRootController>.Instance.GetLeftBottomPosition().y));
            if (height < 0)
            {
                height = 0;
            }
            else
            {
                height += 2;
            }
            verticalDownLine.SetDimensions(verticalDownLine.width, height);
        }
    }
}

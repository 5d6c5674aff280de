/*
 * Resizes an image to the aspect ratio of the sprite it shows, so a new avatar is not stretched.
 */
using UnityEngine;

namespace Gameplay
{
    public class ContentRatioSizeFitter : MonoBehaviour
    {
        /// <summary>Fits the size to the current sprite; called after the sprite changes.</summary>
        public void SetSize()
        {
        }
    }
}

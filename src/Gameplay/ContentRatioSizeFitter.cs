/*
 * Resizes an image to the aspect ratio of the sprite it shows, so a new avatar is not stretched.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Gameplay
{
    public class ContentRatioSizeFitter : MonoBehaviour
    {
        /// <summary>Fits the size to the current sprite; called after the sprite changes. The height stays, the width follows.</summary>
        public void SetSize()
        {
            Sprite sprite = GetComponent<Image>().sprite;
            RectTransform rect = (RectTransform)transform;
            if (sprite != null && sprite.rect.height > 0)
            {
                rect.sizeDelta = new Vector2(rect.sizeDelta.y * sprite.rect.width / sprite.rect.height, rect.sizeDelta.y);
            }
        }
    }
}

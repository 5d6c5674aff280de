/*
 * Sets the fill amount of the Image on this GameObject, accepting only fractions above 0 and up to
 * 1; any other value leaves the fill unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Gameplay
{
    public class BuildTowerFilled : MonoBehaviour
    {
        Image image;

        void Start()
        {
            image = GetComponent<Image>();
        }

        public void UpdateFilled(float percent)
        {
            if (image != null && percent > 0 && percent <= 1)
            {
                image.fillAmount = percent;
            }
        }
    }
}

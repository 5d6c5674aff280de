/*
 * Keeps a three-stop slider and a toggle button group in step. Releasing a drag snaps the slider
 * to its nearest stop. A stop value selects its button, and a button index moves the slider to its
 * stop.
 */
using UnityEngine;

namespace WorldMap
{
    public class BattleLevelChooseController : MonoBehaviour
    {
        [SerializeField]
        ToggleGroupController buttonsGroup;
        [SerializeField]
        UISlider slider;
        /// <summary>
        /// Slider positions for buttons 0, 1 and 2, in that order.
        /// </summary>
        float[] buttonsSliderValue = new float[3] { 0.3f, 0.67f, 0.92f };

        void Start()
        {
            slider.onDragFinished += SmartSlider;
        }

        /// <summary>
        /// Only an exact match selects a button, which fits a slider already snapped by SmartSlider
        /// or set by SetSliderForlowButtonGroup.
        /// </summary>
        public void SetButtonForlowSlider()
        {
            float value = slider.value;
            for (int i = 0; i < buttonsGroup.listMember.Count; i++)
            {
                if (value == buttonsSliderValue[i])
                {
                    buttonsGroup.listMember[i].Selected();
                    SingletonMonoBehaviour<UISoundManager>.Instance.PlayClick();
                    break;
                }
            }
        }

        public void SetSliderForlowButtonGroup(int indexButton)
        {
            slider.value = buttonsSliderValue[indexButton];
        }

        /// <summary>
        /// Example: a value of 0.5 gives gaps 0.2, 0.17 and 0.42, so the slider snaps to 0.67. When
        /// two gaps are equal, the lower index wins because the comparison is strict.
        /// </summary>
        public void SmartSlider()
        {
            float value = slider.value;
            int nearestSlot = 0;
            float smallestGap = 1.0f;
            for (int i = 0; i < buttonsSliderValue.Length; i++)
            {
                float gap = Mathf.Abs(buttonsSliderValue[i] - value);
                if (gap < smallestGap)
                {
                    nearestSlot = i;
                    smallestGap = gap;
                }
            }
            slider.value = buttonsSliderValue[nearestSlot];
        }
    }
}

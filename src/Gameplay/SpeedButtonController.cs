/*
 * Toggles game speed between 1 and 1.5 on click. When the game is not paused it applies the new
 * speed to Unity's time scale and physics step, then refreshes the text label and plays the click
 * sound.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Gameplay
{
    public class SpeedButtonController : GameplayButtonController
    {
        public override void OnClick()
        {
            base.OnClick();
            if (SingletonMonoBehaviour<GameplayManager>.Instance.GameSpeed > 1)
            {
                SingletonMonoBehaviour<GameplayManager>.Instance.GameSpeed = 1f;
            }
            else
            {
                SingletonMonoBehaviour<GameplayManager>.Instance.GameSpeed = 1.5f;
            }

            if (!GameData.Instance.IsPause)
            {
                Time.timeScale = SingletonMonoBehaviour<GameplayManager>.Instance.GameSpeed;
                // Dividing the 0.02 s base step by the speed keeps the number of physics steps per
                // real second the same; at 1.5, the step is about 0.0133 s.
                Time.fixedDeltaTime = 0.02f / SingletonMonoBehaviour<GameplayManager>.Instance.GameSpeed;
            }
            SetSpeedView();
            SingletonMonoBehaviour<UISoundManager>.Instance.PlayClick();
        }

        void SetSpeedView()
        {
            // Adds 0.5 only at speed 1.5, so the label reads X2 for 1.5 and X1 for 1.
            float addition = (SingletonMonoBehaviour<GameplayManager>.Instance.GameSpeed == 1.5f) ? 0.5f : 0f;
            GetComponent<Text>().text =	"X" + (SingletonMonoBehaviour<GameplayManager>.Instance.GameSpeed + addition);
        }

        public void UpdateSpeedView()
        { 
            SetSpeedView();
        }
    }
}

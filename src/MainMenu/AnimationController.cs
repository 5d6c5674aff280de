/*
 * Animations of a title screen button. ButtonOpen pops the button in from its hidden scale to its
 * full size.
 */
using UnityEngine;

namespace MainMenu
{
    public class AnimationController : MonoBehaviour
    {
        public void ButtonOpen()
        {
        }
    }
}

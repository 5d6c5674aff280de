/*
 * Tints a unit's sprite: the colour and the brightness that its material's shader multiplies in
 * (white and 1 for no tint).
 */
using UnityEngine;

namespace Gameplay
{
    public class BrightnessShaderValue : MonoBehaviour
    {
        public void SetMaterialColorValue(Color color)
        {
        }

        public void SetMaterialBrightnessValue(float brightness)
        {
        }
    }
}

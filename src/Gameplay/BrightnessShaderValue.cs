/*
 * Tints a unit's sprite: the colour and the brightness that its material's shader multiplies in
 * (white and 1 for no tint), set on the renderer of this object.
 */
using UnityEngine;

namespace Gameplay
{
    public class BrightnessShaderValue : MonoBehaviour
    {
        public void SetMaterialColorValue(Color color)
        {
            GetComponent<Renderer>().material.color = color;
        }

        public void SetMaterialBrightnessValue(float brightness)
        {
            GetComponent<Renderer>().material.SetFloat("_Brightness", brightness);
        }
    }
}

/*
 * Shows or hides one background theme by activating or deactivating its GameObject.
 */
using UnityEngine;
namespace WorldMap
{
    public class BackgroundThemeController : MonoBehaviour
    {
        public void Open()
        {
            gameObject.SetActive(true);
        }

        public void Close()
        {
            gameObject.SetActive(false);
        }
    }
}

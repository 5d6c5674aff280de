/*
 * Holds the world map's campaign buttons. ViewSmartMapPos moves the content so its x equals the x
 * of the button at lastMapId, capped at Xmin (0). The context menu fills the button array from
 * this object's children.
 */
namespace WorldMap
{
    using UnityEngine;


    public class MapScrollViewController : MonoBehaviour
    {
        [SerializeField]
        private int lastMapId;
        private float Xmin = 0.0f;
        [SerializeField]
        private GameObject content;
        public MapButtonController[] listMapButton;

        private void ViewSmartMapPos()
        {
            float mapButtonCurrentX = listMapButton[lastMapId].transform.position.x;
            float newContentX = mapButtonCurrentX;

            // For example, a button at x = 3 puts the content at 0, while a button at x = -4 puts
            // it at -4.
            if (mapButtonCurrentX > Xmin)
            {
                newContentX = Xmin;
            }
            Debug.Log(lastMapId);
            Debug.Log(newContentX);
            content.transform.position = new Vector3(newContentX, content.transform.position.y, content.transform.position.z);
        }

        [ContextMenu("SetListMapButton")]
        private void SetListMapButton()
        {
            // The array follows hierarchy order, so lastMapId indexes buttons in that order.
            listMapButton = GetComponentsInChildren<MapButtonController>();
        }
    }
}

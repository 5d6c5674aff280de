/*
 * On Start, gathers every theme and campaign map button under this object, replacing the inspector
 * lists. It initialises all map buttons, then all themes, then sets themes 1 to 3 active or
 * inactive from their saved unlock status.
 */
using System.Collections.Generic;
using MyCustom;
using UnityEngine;

namespace WorldMap
{
    public class MapsGroupController : MonoBehaviour
    {
        [SerializeField]
        List<TheemController> listTheems = new List<TheemController>();
        [SerializeField]
        List<MapButtonController> listMapsButton = new List<MapButtonController>();

        void Start()
        {
            AddListTheems();
            AddListMapsButton();
            foreach (var item in listMapsButton)
            {
                item.Init();
            }
            foreach (var item in listTheems)
            {
                item.Init();
            }
            RefreshThemeUnLockStatus();
        }

        void AddListTheems()
        {
            // Cleared first so the list holds exactly the components found in the hierarchy, in
            // hierarchy order.
            listTheems.Clear();
            foreach (var item in transform.GetComponentsInChildren<TheemController>())
            {
                listTheems.Add(item);
            }
        }

        void AddListMapsButton()
        {
            listMapsButton.Clear();
            foreach (var item in transform.GetComponentsInChildren<MapButtonController>())
            {
                listMapsButton.Add(item);
            }
        }

        public void RefreshThemeUnLockStatus()
        {
            // Theme index 0 is never touched here. At least four themes must exist in hierarchy
            // order, or indexing throws.
            for (int i = 1; i <= 3; i++)
            {
                // ReadWriteData is asked with the same index used in listTheems, so list position
                // i must match theme number i.
                if (Data.ReadWriteData.Instance.IsMapThemeUnlock(i))
                {
                    listTheems[i].ViewActive();
                }
                else
                {
                    listTheems[i].ViewInactive();
                }
            }
        }
    }
}

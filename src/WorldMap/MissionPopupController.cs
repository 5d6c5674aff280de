/*
 * Mission popup that adds the base basic open and close behaviour to the popup's Open and Close
 * calls.
 */
using UnityEngine;
using GALDETRO.Core.MainMenu.HelperComponent;
using Middle;
using GALDETRO.Core;

namespace WorldMap
{
    public class MissionPopupController : NGUIPopupController
    {
        [SerializeField]
        GameObject startcount;
        [SerializeField]
        GameObject diamondCount;

        public override void Open()
        {
            base.Open();
            BasicOpen();
        }
        public override void Close()
        {
            base.Close();
            BasicClose();
        }
        /// <summary>
        /// Shows the star and diamond counters assigned in the inspector.
        /// </summary>
        void TurnOnPlayerInformation()
        {
			startcount.SetActive (true);
			diamondCount.SetActive (true);
        }
    }
}

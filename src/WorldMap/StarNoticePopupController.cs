/*
 * Popup that tells the player how many stars a map needs, how many they have, and an unlock price.
 * Init opens the popup and then loads the numbers for the given map id from the world map
 * parameters and the star count before drawing.
 */
using UnityEngine;
using Middle;

namespace WorldMap
{
    public class StarNoticePopupController : NGUIPopupController
    {
        const float unlockMissionPriceValue = 1f;

        [SerializeField]
        UILabel content;
        [SerializeField]
        UILabel unlockMissionPrice;

        /// <summary>
        /// Filled by Init; ShowContent and ShowButton read them, so they must run after Init sets
        /// these values.
        /// </summary>
        int requireStarNumber;
        int currentStarNumber;
        int missionId;
        int numberOfMissonInArea;

        public void Init(int mapId)
        {
            this.Open();
            missionId = mapId;
            requireStarNumber = Parameter.WorldMapParameter.Instance.GetStarCountRequirement(mapId);
            currentStarNumber = MiddleDelivery.Instance.GetStarCount();
            numberOfMissonInArea = Parameter.WorldMapParameter.Instance.GetMissionCountInAreas(mapId);
            ShowContent();
            ShowButton();
        }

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

        public void OnClickUnlockThisMission()
        {

        }

        void ShowContent()
        {
            // The bracketed hex codes are NGUI colour tags, and "[-]" returns to the previous
            // colour.
            string content = "You need [FF0000]" + requireStarNumber + "[-] stars to unlock this mission.";
            content += "\n\nCurrent: [FFFF00FF]" + currentStarNumber + "[-]";
            this.content.text = content;
        }
        void ShowButton()
        {
            // The price is 1 per mission in the area minus 0.01; for example, 5 missions give
            // 4.99, shown as "$4.99".
            float unlockPrice = unlockMissionPriceValue * numberOfMissonInArea - 0.01f;
            this.unlockMissionPrice.text = "$" + unlockPrice.ToString("0.00");
        }
    }
}

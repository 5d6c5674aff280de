/*
 * Shows remaining and total stars as "remaining/total" on the UILabel of its own GameObject. It
 * redraws on Start and whenever the stars spent value changes, and it unsubscribes from that
 * static event in OnDestroy.
 */
using UnityEngine;
using Middle;

namespace WorldMap
{
    public class StarsCountController : MonoBehaviour
    {
        void Start()
        {
            GlobalUpgradeProgressData.OnStarsSpentChanged += GlobalUpgradeProgressData_OnStarsSpentChanged;
            Refresh();
        }

        public void OnDestroy()
        {
            GlobalUpgradeProgressData.OnStarsSpentChanged -= GlobalUpgradeProgressData_OnStarsSpentChanged;
        }

        void GlobalUpgradeProgressData_OnStarsSpentChanged()
        {
            Refresh();
        }

        public void Refresh()
        {
            // Fetched on each refresh; a UILabel must be on the same GameObject.
            UILabel starCountLabel = this.GetComponent<UILabel>();
            int totalStarCount = MiddleDelivery.Instance.GetStarCount();
            // Example: 30 stars earned and 12 spent give "18/30". A negative spent value, which
            // the world map's test setup can write, makes remaining exceed the total.
            int numOfRemainedStars = totalStarCount - UserDataScriptableObject.Instance.GlobalUpgradeProgress.Data.StarsSpent;
            starCountLabel.text = string.Format("{0}/{1}", numOfRemainedStars, totalStarCount);
        }
    }
}

// Stand-in for the ad service (interstitials and rewarded offer videos): a video is available unless switched off, and is reported as watched to the end.
using GALDETRO.Core.PlatformSpecific;
using UnityEngine;

namespace Platform
{
    public class AdService : IAd
    {
        public bool IsOfferVideoAvailable { get; set; } = true;

        public void ShowInterstitial()
        {
            Debug.Log("[Ad] interstitial shown");
        }

        public void ShowOfferVideo(OfferVideoCallback offerVideoCallback)
        {
            Debug.Log("[Ad] offer video watched");
            offerVideoCallback(true);
        }
    }
}

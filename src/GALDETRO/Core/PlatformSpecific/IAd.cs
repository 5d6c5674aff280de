/*
 * Ad contract for showing interstitials and offer videos. The offer video callback reports whether
 * the video completed, and an availability flag can be checked.
 */
namespace GALDETRO.Core.PlatformSpecific
{
    public delegate void OfferVideoCallback(bool completed);

    public interface IAd
    {
        bool IsOfferVideoAvailable { get;  }
        void ShowInterstitial();
        void ShowOfferVideo(OfferVideoCallback offerVideoCallback);
    }
}

using GALDETRO.Core;
using GALDETRO.Core.Architecture;
using GALDETRO.Core.PlatformSpecific;
using UnityEngine;

/// <summary>
/// Grants gems for watching an offer video. On enable, the button is made interactable only if a
/// video is available, and the callback adds gemsAmount only when the video was watched to the end.
/// </summary>
public class FreeGem : MonoBehaviour
{
    [SerializeField]
    private int gemsAmount = 50;

    /// <summary>
    /// Availability is checked only here, so the button does not follow changes while the object
    /// stays active.
    /// </summary>
    public void OnEnable()
    {
        SetButtonEnable();
    }

    public void TryShowVideo()
    {
        // With no video available, the call does nothing and shows no popup.
        if (PlatformSpecificServicesProvider.Services.Ad.IsOfferVideoAvailable)
        {
            PlatformSpecificServicesProvider.Services.Ad.ShowOfferVideo(OfferVideoCallback);
        }
    }

    void OfferVideoCallback(bool completed)
    {
        if (completed)
        {
            string description = string.Format("You have received {0} Gems", gemsAmount);
            MonoBehaviourSingleton<ApplicationEntry>.Instance.Service.MessagePopup.ShowMessage("FREE GEMS", description, "OK");
            Middle.Config.Instance.NumberDiamond += gemsAmount;
        }
        else
        {
            string description = string.Format("Finish the video to get {0} Gems", gemsAmount);
            MonoBehaviourSingleton<ApplicationEntry>.Instance.Service.MessagePopup.ShowMessage("FREE GEMS", description, "OK");
        }
    }

    void SetButtonEnable()
    {
        UnityEngine.UI.Button button = GetComponent<UnityEngine.UI.Button>();
        // Without a Button on this object, nothing is changed.
        if (button == null)
        {
            return;
        }
        button.interactable = PlatformSpecificServicesProvider.Services.Ad.IsOfferVideoAvailable;
    }
}

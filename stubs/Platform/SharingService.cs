// Stand-in for the sharing service (social networks): logs what it would share.
using GALDETRO.Core.PlatformSpecific;
using UnityEngine;

namespace Platform
{
    public class SharingService : ISharing
    {
        public void Share(ShareContent shareContent)
        {
            Debug.Log("[Sharing] share: " + JsonUtility.ToJson(shareContent));
        }
    }
}

/*
 * A single access point that bundles the six platform service contracts, so game code reaches
 * leaderboard, purchases, analytics, ads, sharing and notifications through one object.
 */
namespace GALDETRO.Core.PlatformSpecific
{
    public interface IPlatformSpecificServices
    {
        ILeaderboard LeaderBoard { get;  }
        IInappPurchase InappPurchase { get; }
        IAnalytics Analytics { get; }
        IAd Ad { get; }
        ISharing Sharing { get; }
        INativeNotification NativeNotification { get; }
    }
}

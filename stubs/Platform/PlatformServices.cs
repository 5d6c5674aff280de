// Stand-in for the platform's bundle of services (the store build's own implementations), made of the stand-ins in this folder.
using GALDETRO.Core.PlatformSpecific;

namespace Platform
{
    public class PlatformServices : IPlatformSpecificServices
    {
        public ILeaderboard LeaderBoard { get; } = new LeaderboardService();
        public IInappPurchase InappPurchase { get; } = new InappPurchaseService();
        public IAnalytics Analytics { get; } = new AnalyticsService();
        public IAd Ad { get; } = new AdService();
        public ISharing Sharing { get; } = new SharingService();
        public INativeNotification NativeNotification { get; } = new NativeNotificationService();
    }
}

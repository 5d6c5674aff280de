/*
 * Gives the game its platform services (leaderboard, in-app purchase, analytics, ads, sharing and
 * notifications) in one object. Here they are the stand-ins of stubs/Platform.
 */
using Platform;

namespace GALDETRO.Core.PlatformSpecific
{
    public static class PlatformSpecificServicesProvider
    {
        public static IPlatformSpecificServices Services { get; } = new PlatformServices();
    }
}

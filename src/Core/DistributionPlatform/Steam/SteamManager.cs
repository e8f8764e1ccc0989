using Steamworks;

namespace RALVALOR.Core.DistributionPlatform.Steam
{
    public static class SteamManager
    {
        private static bool? _initialized;

        // Connects to the running Steam client on first use; false when there is none.
        public static bool Initialized => _initialized ??= SteamAPI.Init();
    }
}

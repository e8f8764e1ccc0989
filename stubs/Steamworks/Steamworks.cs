// Stand-in for Steamworks.NET (the Steam client is the host and is not rebuilt): no Steam client is found here,
// so SteamAPI.Init() returns false and the game runs without a distribution platform.
namespace Steamworks
{
    public static class SteamAPI
    {
        public static bool Init() => false;
    }

    public static class SteamApps
    {
        // Without a Steam client there is no game language (Steam gives e.g. "english", "german", "schinese").
        public static string GetCurrentGameLanguage() => string.Empty;
    }
}

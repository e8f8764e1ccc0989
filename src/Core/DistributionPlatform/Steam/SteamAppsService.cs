/*
 * Maps Steam's current game language name to the game's Language; both "spanish" and "latam" give
 * Spanish, and any unlisted name gives null.
 */
using RALVALOR.Core.Localization;
using Steamworks;

namespace RALVALOR.Core.DistributionPlatform.Steam
{
    public static class SteamAppsService
    {
        public static Language? GetCurrentGameLanguage()
        {
            return SteamApps.GetCurrentGameLanguage() switch
            {
                "english" => Language.English,
                "german" => Language.German,
                "spanish" => Language.Spanish,
                "latam" => Language.Spanish,
                "french" => Language.French,
                "schinese" => Language.SimplifiedChinese,
                "japanese" => Language.Japanese,
                _ => null
            };
        }
    }
}

/*
 * Decides which distribution platform the game is really running on and exposes queries that
 * depend on it. The platform set in GameSettings only counts when its backend is up: Steam becomes
 * None unless SteamManager reports it initialized. Language is built on that resolved value, so a
 * Steam setup that failed to start yields no language. Implementations provide the store overlay
 * and the tags for error reports.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.DistributionPlatform.Steam;
using RALVALOR.Core.Localization;

namespace RALVALOR.Core.DistributionPlatform
{
    public interface IDistributionPlatformService
    {
        public static GameDistributionPlatform DistributionPlatform
        {
            get
            {
                // A setting outside the known enum values throws rather than quietly falling back
                // to None.
                return GameSettings.DistributionPlatform switch
                {
                    GameDistributionPlatform.None => GameDistributionPlatform.None,
                    GameDistributionPlatform.Steam => SteamManager.Initialized
                        ? GameDistributionPlatform.Steam
                        : GameDistributionPlatform.None,
                    _ => throw new ArgumentOutOfRangeException()
                };
            }
        }

        public static Language? Language
        {
            get
            {
                switch (DistributionPlatform)
                {
                    case GameDistributionPlatform.Steam:
                        return SteamAppsService.GetCurrentGameLanguage();
                    
                    case GameDistributionPlatform.None:
                        // Null means no platform is active, which includes a configured Steam that
                        // did not initialize.
                        return null;
                }

                throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// In case the game is shareware, opening overlay to also buy the full version.
        /// </summary>
        void ActivateFullVersionOverlayToStore();

        IEnumerable<Tuple<string, string>> GetSentryTags();
    }
}

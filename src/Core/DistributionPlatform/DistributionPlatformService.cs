using System;
using System.Collections.Generic;
using RALVALOR.Core.Util.Logging;

namespace RALVALOR.Core.DistributionPlatform
{
    public class DistributionPlatformService : IDistributionPlatformService
    {
        private static readonly Logger Logger = LoggerFactory.GetLogger(typeof(DistributionPlatformService));

        public void ActivateFullVersionOverlayToStore()
        {
            // only a distribution platform has an overlay; without one the store page is where the full version is
            Logger.LogInfo($"No overlay on {IDistributionPlatformService.DistributionPlatform}: {GameSettings.SteamStoreLink}");
        }

        public IEnumerable<Tuple<string, string>> GetSentryTags()
        {
            yield return Tuple.Create("distribution_platform", IDistributionPlatformService.DistributionPlatform.ToString());
        }
    }
}

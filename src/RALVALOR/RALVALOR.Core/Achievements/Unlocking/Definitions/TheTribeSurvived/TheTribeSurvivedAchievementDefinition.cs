/*
 * Definition with no settings that ties the TheTribeSurvived id to its unlock service.
 */
using System;

namespace RALVALOR.Core.Achievements.Unlocking.Definitions.TheTribeSurvived
{
    [Serializable]
    public class TheTribeSurvivedAchievementDefinition : AchievementDefinition<TheTribeSurvivedAchievementService>
    {
        public override AchievementId Id => AchievementId.TheTribeSurvived;
    }
}

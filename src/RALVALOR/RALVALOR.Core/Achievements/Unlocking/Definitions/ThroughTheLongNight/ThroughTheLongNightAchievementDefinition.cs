/*
 * Definition with no settings that ties the ThroughTheLongNight id to its unlock service.
 */
using System;

namespace RALVALOR.Core.Achievements.Unlocking.Definitions.ThroughTheLongNight
{
    [Serializable]
    public class ThroughTheLongNightAchievementDefinition : AchievementDefinition<ThroughTheLongNightAchievementService>
    {
        public override AchievementId Id => AchievementId.ThroughTheLongNight;
    }
}

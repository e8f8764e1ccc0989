/*
 * Definition with no settings that ties the ReeglobDingdong id to its unlock service.
 */
using System;

namespace RALVALOR.Core.Achievements.Unlocking.Definitions.ReeglobDingdong
{
    [Serializable]
    public class ReeglobDingdongAchievementDefinition : AchievementDefinition<ReeglobDingdongAchievementService>
    {
        public override AchievementId Id => AchievementId.ReeglobDingdong;
    }
}

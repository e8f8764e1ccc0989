/*
 * Declares the ANewDawn achievement, binding its Id to ANewDawnAchievementService, the type given
 * as the generic argument.
 */
using System;
using RALVALOR.Core.Achievements.Unlocking.State;

namespace RALVALOR.Core.Achievements.Unlocking.Definitions.ANewDawn
{
    [Serializable]
    public class ANewDawnAchievementDefinition : AchievementDefinition<ANewDawnAchievementService>
    {
        public override AchievementId Id => AchievementId.ANewDawn;
    }
}

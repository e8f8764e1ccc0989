/*
 * Declares Exterminator and points it at its slice of the shared state, which records whether a
 * locust hive was destroyed with the Removed reason.
 */
using System;
using RALVALOR.Core.Achievements.Unlocking.State;

namespace RALVALOR.Core.Achievements.Unlocking.Definitions.Exterminator
{
    [Serializable]
    public class ExterminatorAchievementDefinition : AchievementDefinition<ExterminatorAchievementService>, IStatefulAchievementDefinition<ExterminatorStateDto>
    {
        public override AchievementId Id => AchievementId.Exterminator;
        public ExterminatorStateDto ExtractState(UnlockAchievementsStateDto state) => state.Exterminator;
    }
}

/*
 * Declares DarknessWillNotBreakUs and points it at its slice of the shared state, which holds
 * whether a tribe member went into shock.
 */
using System;
using RALVALOR.Core.Achievements.Unlocking.State;

namespace RALVALOR.Core.Achievements.Unlocking.Definitions.DarknessWillNotBreakUs
{
    [Serializable]
    public class DarknessWillNotBreakUsAchievementDefinition : AchievementDefinition<DarknessWillNotBreakUsAchievementService>, IStatefulAchievementDefinition<DarknessWillNotBreakUsStateDto>
    {
        public override AchievementId Id => AchievementId.DarknessWillNotBreakUs;
        public DarknessWillNotBreakUsStateDto ExtractState(UnlockAchievementsStateDto state) => state.DarknessWillNotBreakUs;
    }
}

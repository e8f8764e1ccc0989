/*
 * Declares EternalFlame with an Inspector-tunable number of ticks the fire must stay lit, 12000 by
 * default, and maps it to its slice of the shared state.
 */
using System;
using RALVALOR.Core.Achievements.Unlocking.State;
using UnityEngine;

namespace RALVALOR.Core.Achievements.Unlocking.Definitions.EternalFlame
{
    [Serializable]
    public class EternalFlameAchievementDefinition : AchievementDefinition<EternalFlameAchievementService>,
        IStatefulAchievementDefinition<EternalFlameStateDto>
    {
        public override AchievementId Id => AchievementId.EternalFlame;
        public int FireMustBeActiveInTicks => fireMustBeActiveInTicks;

        [SerializeField] private int fireMustBeActiveInTicks = 12000;
        
        public EternalFlameStateDto ExtractState(UnlockAchievementsStateDto state) => state.EternalFlame;
    }
}

/*
 * Declares PeaceOfMind with two Inspector-tunable values, the fear threshold (default 20) and how
 * many ticks fear must stay at or below it (default 4800), and maps it to its slice of the shared
 * state.
 */
using System;
using RALVALOR.Core.Achievements.Unlocking.State;
using UnityEngine;

namespace RALVALOR.Core.Achievements.Unlocking.Definitions.PeaceOfMind
{
    [Serializable]
    public class PeaceOfMindAchievementDefinition : AchievementDefinition<PeaceOfMindAchievementService>,
        IStatefulAchievementDefinition<PeaceOfMindStateDto>
    {
        public override AchievementId Id => AchievementId.PeaceOfMind;

        public float FearThreshold => fearThreshold;
        public int FearMustBeBelowThresholdInTicks => fearMustBeBelowThresholdInTicks;

        [SerializeField] private float fearThreshold = 20;
        [SerializeField] private int fearMustBeBelowThresholdInTicks = 4800;
        
        public PeaceOfMindStateDto ExtractState(UnlockAchievementsStateDto state) => state.PeaceOfMind;
    }
}

/*
 * Declares CreaturesOfComfort with two Inspector-tunable values, the discontent threshold (default
 * 20) and how many ticks discontent must stay at or below it (default 4800), and maps it to its
 * slice of the shared state.
 */
using System;
using RALVALOR.Core.Achievements.Unlocking.State;
using UnityEngine;

namespace RALVALOR.Core.Achievements.Unlocking.Definitions.CreaturesOfComfort
{
    [Serializable]
    public class CreaturesOfComfortAchievementDefinition : AchievementDefinition<CreaturesOfComfortAchievementService>,
        IStatefulAchievementDefinition<CreaturesOfComfortStateDto>
    {
        public override AchievementId Id => AchievementId.CreaturesOfComfort;

        public float DiscontentThreshold => discontentThreshold;
        public int DiscontentMustBeBelowThresholdInTicks => discontentMustBeBelowThresholdInTicks;

        [SerializeField] private float discontentThreshold = 20;
        [SerializeField] private int discontentMustBeBelowThresholdInTicks = 4800;
        
        public CreaturesOfComfortStateDto ExtractState(UnlockAchievementsStateDto state) => state.CreaturesOfComfort;
    }
}

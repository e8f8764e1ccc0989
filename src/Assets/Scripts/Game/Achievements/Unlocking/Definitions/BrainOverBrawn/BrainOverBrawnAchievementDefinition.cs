/*
 * Declares BrainOverBrawn and its Inspector-tunable threshold: the share of living tribe members
 * who must work in tinkeries, 0.5 by default.
 */
using System;
using RALVALOR.Core.Achievements.Unlocking.State;
using UnityEngine;

namespace RALVALOR.Core.Achievements.Unlocking.Definitions.BrainOverBrawn
{
    [Serializable]
    public class BrainOverBrawnAchievementDefinition : AchievementDefinition<BrainOverBrawnAchievementService>
    {
        public override AchievementId Id => AchievementId.BrainOverBrawn;
        public float RatioOfTribeMembersWorkingInTinkeries => ratioOfTribeMembersWorkingInTinkeries;
        [SerializeField] private float ratioOfTribeMembersWorkingInTinkeries = 0.5f;
    }
}

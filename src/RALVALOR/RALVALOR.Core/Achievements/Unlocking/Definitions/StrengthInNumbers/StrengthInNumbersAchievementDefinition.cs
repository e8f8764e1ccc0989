/*
 * Definition for StrengthInNumbers holding the alive-agent count, 200 by default and editable in
 * the inspector, that its tick-driven service compares against.
 */
using System;
using UnityEngine;

namespace RALVALOR.Core.Achievements.Unlocking.Definitions.StrengthInNumbers
{
    [Serializable]
    public class StrengthInNumbersAchievementDefinition : AchievementDefinition<StrengthInNumbersAchievementService>
    {
        [SerializeField] private int numberOfRequiredAgents = 200;
        
        public override AchievementId Id => AchievementId.StrengthInNumbers;

        public int NumberOfRequiredAgents => numberOfRequiredAgents;
    }
}

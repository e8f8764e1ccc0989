/*
 * Definition for StartingSix whose inspector field sets how many agents, counted by id from 1,
 * must still be present when the game is won.
 */
using System;
using UnityEngine;

namespace RALVALOR.Core.Achievements.Unlocking.Definitions.StartingSix
{
    [Serializable]
    public class StartingSixAchievementDefinition : AchievementDefinition<StartingSixAchievementService>
    {
        [SerializeField] private int numberOfAgents = 6;
        
        public override AchievementId Id => AchievementId.StartingSix;

        public int NumberOfAgents => numberOfAgents;
    }
}

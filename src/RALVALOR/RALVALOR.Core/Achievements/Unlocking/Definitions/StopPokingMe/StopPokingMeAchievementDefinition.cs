/*
 * Definition for StopPokingMe that names, through an inspector field, which tutorial's finish is
 * watched by its service.
 */
using System;
using UnityEngine;
using RALVALOR.Core.Models.Tutorials;

namespace RALVALOR.Core.Achievements.Unlocking.Definitions.StopPokingMe
{
    [Serializable]
    public class StopPokingMeAchievementDefinition : AchievementDefinition<StopPokingMeAchievementService>
    {
        [SerializeField] private TutorialId tutorialId;

        public override AchievementId Id => AchievementId.StopPokingMe;

        public TutorialId TutorialId => tutorialId;
    }
}

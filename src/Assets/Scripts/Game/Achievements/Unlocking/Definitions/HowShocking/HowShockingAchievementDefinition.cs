/*
 * Declares HowShocking with its Id and service type only; it keeps no saved state and no tunable
 * values.
 */
using System;
using RALVALOR.Core.Achievements.Unlocking.State;
using UnityEngine;

namespace RALVALOR.Core.Achievements.Unlocking.Definitions.HowShocking
{
    [Serializable]
    public class HowShockingAchievementDefinition : AchievementDefinition<HowShockingAchievementService>
    {
        public override AchievementId Id => AchievementId.HowShocking;
    }
}

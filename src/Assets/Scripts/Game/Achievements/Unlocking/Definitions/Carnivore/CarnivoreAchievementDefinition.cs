/*
 * Declares Carnivore and points it at the Carnivore slice of the shared unlock state, where its
 * crop-farm flag is kept.
 */
using System;
using RALVALOR.Core.Achievements.Unlocking.State;

namespace RALVALOR.Core.Achievements.Unlocking.Definitions.Carnivore
{
    [Serializable]
    public class CarnivoreAchievementDefinition : AchievementDefinition<CarnivoreAchievementService>, IStatefulAchievementDefinition<CarnivoreStateDto>
    {
        public override AchievementId Id => AchievementId.Carnivore;
        public CarnivoreStateDto ExtractState(UnlockAchievementsStateDto state) => state.Carnivore;
    }
}

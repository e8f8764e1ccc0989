using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Balancing = RALVALOR.Core.Balancings;
using Modifications = RALVALOR.Core.Modifications;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Quadrants;
using FactionModels = RALVALOR.Core.Models.Factions;
using UnityEngine;

namespace RALVALOR.Core.Models.Perks.Definitions.Perks.BuildingPerks
{
    /// <summary>
    /// Increasing chance for agents to disappear after killing an animal and provides flat movement speed increase.
    /// </summary>
    [Serializable]
    public class GloryOfTheHunt : PerkDefinition
    {
        [SerializeField]
        private float randomDeathChanceIncrease = 0.01f; // e.g. 0.01f = 1% additional chance for each animal killed
        [SerializeField]
        private float movementTimeDecrease = 0.15f; //15% faster movement speed

        public override PerkType Type => PerkType.GloryOfTheHunt; //the type is displayed in the perk tree. This "links" this class to the right entry in the perk tree

        public override void Apply(PerkId perkId, Balancing.Modifiers modifiers, Func<int> ticksActive, int[] agentIdRestrictions, FactionModels.Philosophical.PhilosophyType[] philosophicalGroupRestrictions, BuildingType[] assignedBuildingRestrictions, QuadrantId[] quadrantRestrictions, FactionModels.FactionType[] factionRestrictions)
        {
            modifiers.Buildings.HuntersHall.DisappearingChanceAfterAnimalKillModifications.Add(perkId, () => randomDeathChanceIncrease, agentIdRestrictions, philosophicalGroupRestrictions, assignedBuildingRestrictions, quadrantRestrictions, factionRestrictions);
            modifiers.Agent.Movement.MovementTimeModifications.Add(perkId, () => -movementTimeDecrease, agentIdRestrictions, philosophicalGroupRestrictions, assignedBuildingRestrictions, quadrantRestrictions, factionRestrictions);
        }

        public override IEnumerable<IModifications> GetModifications(Balancing.Modifiers modifiers)
        {
            yield return modifiers.Buildings.HuntersHall.DisappearingChanceAfterAnimalKillModifications;
            yield return modifiers.Agent.Movement.MovementTimeModifications;
        }
    }
}

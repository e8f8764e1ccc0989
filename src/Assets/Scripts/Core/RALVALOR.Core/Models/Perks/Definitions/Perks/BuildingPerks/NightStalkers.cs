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
    /// Decreasing chance for a shadow attack and allowing you to use a building more effectively at night.
    /// </summary>
    [Serializable]
    public class NightStalkers : PerkDefinition
    {
        [SerializeField]
        private float tentacleChanceReduction = 0.8f; // e.g. 0.25f = 25% chance reduction

        public override PerkType Type => PerkType.NightStalkers; //the type is displayed in the perk tree. This "links" this class to the right entry in the perk tree

        public override void Apply(PerkId perkId, Balancing.Modifiers modifiers, Func<int> ticksActive, int[] agentIdRestrictions, FactionModels.Philosophical.PhilosophyType[] philosophicalGroupRestrictions, BuildingType[] assignedBuildingRestrictions, QuadrantId[] quadrantRestrictions, FactionModels.FactionType[] factionRestrictions)
        {
            modifiers.Death.ShadowDeath.ProbabilityModifications.Add(perkId, m => m.ProbabilityMultiplier, () => -tentacleChanceReduction, agentIdRestrictions, philosophicalGroupRestrictions, assignedBuildingRestrictions, quadrantRestrictions);
            modifiers.Agent.Behaviour.IgnoresNightHornModifications.EnableAssignedBuilding(perkId, assignedBuildingRestrictions);
        }

        public override IEnumerable<IModifications> GetModifications(Balancing.Modifiers modifiers)
        {
            yield return modifiers.Death.ShadowDeath.ProbabilityModifications;
            yield return modifiers.Agent.Behaviour.IgnoresNightHornModifications;
        }
    }
}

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
    /// Excavation produces more relics but has a higher chance to kill the agent.
    /// </summary>
    [Serializable]
    public class RiskyDiscoveries : PerkDefinition
    {
        [SerializeField]
        private float relicProductionMultiplier = 0.25f; // +25% relic production

        [SerializeField]
        private float randomDeathChanceIncrease = 0.01f; // e.g. 0.01f = 1% higher death chance for every task finished

        public override PerkType Type => PerkType.RiskyDiscoveries; //the type is displayed in the perk tree. This "links" this class to the right entry in the perk tree

        public override void Apply(PerkId perkId, Balancing.Modifiers modifiers, Func<int> ticksActive, int[] agentIdRestrictions, FactionModels.Philosophical.PhilosophyType[] philosophicalGroupRestrictions, BuildingType[] assignedBuildingRestrictions, QuadrantId[] quadrantRestrictions, FactionModels.FactionType[] factionRestrictions)
        {
            modifiers.Buildings.Excavation.Task.ProductionOutcomeModifications.Add(perkId, () => relicProductionMultiplier);
            modifiers.Agent.Disappearing.RandomDefaultDisappearingChanceModifications.Add(perkId, () => randomDeathChanceIncrease, agentIdRestrictions, philosophicalGroupRestrictions, assignedBuildingRestrictions, quadrantRestrictions, factionRestrictions);
        }

        public override IEnumerable<IModifications> GetModifications(Balancing.Modifiers modifiers)
        {
            yield return modifiers.Buildings.Excavation.Task.ProductionOutcomeModifications;
            yield return modifiers.Agent.Disappearing.RandomDefaultDisappearingChanceModifications;
        }
    }
}

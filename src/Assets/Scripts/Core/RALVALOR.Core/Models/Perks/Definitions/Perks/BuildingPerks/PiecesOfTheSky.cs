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
    /// Excavation produces medicine over course of excavation, where expected medicine produced is medicineProducedPerPercentOfProgress.
    /// </summary>
    [Serializable]
    public class PiecesOfTheSky : PerkDefinition
    {
        [SerializeField]
        private float medicineProducedPerPercentOfProgress = 1f; // 1f = 1 medicine per 1% progress of excavation

        public override PerkType Type => PerkType.PiecesOfTheSky; //the type is displayed in the perk tree. This "links" this class to the right entry in the perk tree

        public override void Apply(PerkId perkId, Balancing.Modifiers modifiers, Func<int> ticksActive, int[] agentIdRestrictions, FactionModels.Philosophical.PhilosophyType[] philosophicalGroupRestrictions, BuildingType[] assignedBuildingRestrictions, QuadrantId[] quadrantRestrictions, FactionModels.FactionType[] factionRestrictions)
        {
            modifiers.Buildings.Excavation.MedicineProducedPerPercentProgressModifications.Add(perkId, () => medicineProducedPerPercentOfProgress);
        }

        public override IEnumerable<IModifications> GetModifications(Balancing.Modifiers modifiers)
        {
            yield return modifiers.Buildings.Excavation.MedicineProducedPerPercentProgressModifications;
        }
    }
}

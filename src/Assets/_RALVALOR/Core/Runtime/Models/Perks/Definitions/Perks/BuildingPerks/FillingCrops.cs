/*
 * Timed perk definition that adds a food need satisfaction offset, forwarding every restriction
 * array, and exposes its duration through ITimeablePerkDefinition. GetModifications yields the
 * single collection Apply writes into.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Factions;
using RALVALOR.Core.Models.Factions.Philosophical;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Models.Quadrants;
using UnityEngine;

namespace RALVALOR.Core.Models.Perks.Definitions.Perks.BuildingPerks
{
    [Serializable]
    public class FillingCrops : PerkDefinition, ITimeablePerkDefinition
    {
        /// <summary>
        /// Duration read by TimeInTicks. The default is 4800 ticks.
        /// </summary>
        [SerializeField] private int timeInTicks = 4800;
        /// <summary>
        /// Integer offset with no sign flip. The default registers +1 on food need satisfaction.
        /// </summary>
        [SerializeField] private int foodNeedSatisfactionOffset = 1;
        
        public override PerkType Type => PerkType.FillingCrops;

        public override void Apply(PerkId perkId, Modifiers modifiers, Func<int> ticksActive,
            int[] agentIdRestrictions = null,
            PhilosophyType[] philosophicalGroupRestrictions = null,
            BuildingType[] assignedBuildingRestrictions = null,
            QuadrantId[] quadrantRestrictions = null,
            FactionType[] factionRestrictions = null)
        {
            // All restriction arrays are forwarded, so only agents that match the caller's filters
            // receive the offset.
            modifiers.Agent.Needs.Food.NeedSatisfactionOffsetModifications.Add(perkId,
                () => foodNeedSatisfactionOffset,
                agentIdRestrictions,
                philosophicalGroupRestrictions,
                assignedBuildingRestrictions,
                quadrantRestrictions,
                factionRestrictions);
        }

        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            // Yields the one collection touched by Apply.
            yield return modifiers.Agent.Needs.Food.NeedSatisfactionOffsetModifications;
        }
        
        /// <summary>
        /// Returns the serialized tick count unchanged, as ITimeablePerkDefinition requires.
        /// </summary>
        public int TimeInTicks => timeInTicks;
    }
}

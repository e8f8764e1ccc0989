/*
 * Defines a timed agent perk that, when applied, adds two entries under the given perk id: a
 * discontent offset and a control-faction opinion offset. Both entries use the same agent,
 * philosophy, building, quadrant and faction restrictions. GetModifications yields the same two
 * collections that Apply writes to, so any modification added to Apply should have its collection
 * added there as well. Apply ignores ticksActive, so both offsets stay constant while the perk is
 * active.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Balancing = RALVALOR.Core.Balancings;
using FactionModels = RALVALOR.Core.Models.Factions;
using Modifications = RALVALOR.Core.Modifications;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.SpiritualUpgrades;
using UnityEngine;

namespace RALVALOR.Core.Models.Perks.Definitions.Perks.AgentPerks
{
    /// <summary>
    /// Initial modification of discontent and control faction opinion. Timeable.
    /// </summary>
    [Serializable]
    public class AfraidOfChange : PerkDefinition, ITimeablePerkDefinition
    {
        [SerializeField]
        private int agentDiscontentOffset = 20;

        [SerializeField]
        private int improvementOffset = -10;

        [SerializeField]
        private int timeInTicks = 7200;

        public override PerkType Type => PerkType.AfraidOfChange;

        public int TimeInTicks => timeInTicks;

        public override void Apply(PerkId perkId, Balancing.Modifiers modifiers, Func<int> ticksActive, int[] agentIdRestrictions, FactionModels.Philosophical.PhilosophyType[] philosophicalGroupRestrictions, BuildingType[] assignedBuildingRestrictions, QuadrantId[] quadrantRestrictions, FactionModels.FactionType[] factionRestrictions)
        {
            // The lambda reads the field each time it is evaluated rather than copying it once, so
            // it returns the serialized value, 20 by default.
            modifiers.Agent.Discontent.Modifications.Add(perkId, () => agentDiscontentOffset, agentIdRestrictions, philosophicalGroupRestrictions, assignedBuildingRestrictions, quadrantRestrictions, factionRestrictions);
            // The default of -10 pushes the control-faction opinion offset down while discontent
            // goes up.
            modifiers.Agent.Opinions.ControlFaction.OffsetModifications.Add(perkId, () => improvementOffset, agentIdRestrictions, philosophicalGroupRestrictions, assignedBuildingRestrictions, quadrantRestrictions, factionRestrictions);
        }

        public override IEnumerable<IModifications> GetModifications(Balancing.Modifiers modifiers)
        {
            yield return modifiers.Agent.Discontent.Modifications;
            yield return modifiers.Agent.Opinions.ControlFaction.OffsetModifications;
        }
    }
}

using System;
using System.Collections.Generic;
using NaughtyAttributes;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models.Agents.Variations;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Factions;
using RALVALOR.Core.Models.Factions.Philosophical;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Modifications;
using UnityEngine;

namespace RALVALOR.Core.Models.Perks.Definitions.Perks.PlaguePerks
{
    /// <summary>
    /// Timed plague perk that enables the no-interactions modification in agent interaction
    /// selection. Apply enables it keyed only by the perk id. TimeInTicks exposes the serialized
    /// duration through ITimeablePerkDefinition.
    /// </summary>
    [Serializable]
    public class StopInteractions : PerkDefinition, ITimeablePerkDefinition
    {
        /// <summary>
        /// The InfoBox only shows a warning in the inspector. Nothing here checks this value
        /// against the balancing, so the two have to be edited together by hand.
        /// </summary>
        [InfoBox("This duration must match the ActiveDuration of the StopInteractionsBalancing!", EInfoBoxType.Warning)]
        [SerializeField]
        private int activeTimeInTicks = 480;

        public override PerkType Type => PerkType.StopInteractions;

        public override void Apply(PerkId perkId, Modifiers modifiers, Func<int> ticksActive,
            int[] agentIdRestrictions, PhilosophyType[] philosophicalGroupRestrictions,
            BuildingType[] assignedBuildingRestrictions, QuadrantId[] quadrantRestrictions, FactionType[] factionRestrictions)
        {
            // None of the restriction arrays are passed, so this enable is not limited to
            // particular agents, buildings, quadrants or factions.
            modifiers.Agent.Interactions.Selection.NoInteractionsModifications.Enable(perkId);
        }

        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.Agent.Interactions.Selection.NoInteractionsModifications;
        }

        public int TimeInTicks => activeTimeInTicks;

    }
}

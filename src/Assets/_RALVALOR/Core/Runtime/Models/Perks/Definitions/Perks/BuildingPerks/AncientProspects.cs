/*
 * Perk definition that adds a per-worker daily ore production rate to the stone pit modifiers.
 * Unlike some sibling perks, it forwards every restriction array it is given, so the caller's
 * filters decide which agents, buildings, quadrants and factions it covers.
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
    public class AncientProspects : PerkDefinition
    {
        /// <summary>
        /// Inspector-tunable rate. The lambda in Apply reads it on every invocation.
        /// </summary>
        [SerializeField] private float dailyOreProductionRatePerWorker = 1f;

        public override PerkType Type => PerkType.AncientProspects;

        public override void Apply(PerkId perkId, Modifiers modifiers, Func<int> ticksActive,
            int[] agentIdRestrictions = null,
            PhilosophyType[] philosophicalGroupRestrictions = null,
            BuildingType[] assignedBuildingRestrictions = null,
            QuadrantId[] quadrantRestrictions = null,
            FactionType[] factionRestrictions = null)
        {
            // All five restriction arrays are passed through unchanged and in the same order as
            // Apply's parameters. Any array left at its null default is forwarded as null.
            modifiers.Buildings.StonePit.DailyOreProductionRatePerWorkerModifications.Add(perkId,
                () => dailyOreProductionRatePerWorker,
                agentIdRestrictions,
                philosophicalGroupRestrictions,
                assignedBuildingRestrictions,
                quadrantRestrictions,
                factionRestrictions);
        }

        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            // Yields the single collection that Apply adds to.
            yield return modifiers.Buildings.StonePit.DailyOreProductionRatePerWorkerModifications;
        }
    }
}

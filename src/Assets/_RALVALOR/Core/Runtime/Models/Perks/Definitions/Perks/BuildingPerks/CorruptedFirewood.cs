/*
 * Timed perk definition: through ITimeablePerkDefinition it exposes a duration in ticks alongside
 * its effects. Apply raises the fire's light-emitting cost, with restrictions forwarded, and adds
 * spiritual points per wood burned without restrictions. GetModifications yields both collections.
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
    public class CorruptedFirewood : PerkDefinition, ITimeablePerkDefinition
    {
        /// <summary>
        /// Positive cost value, registered without a sign change. The default adds 2 to the fire's
        /// light-emitting cost.
        /// </summary>
        [SerializeField] private float fireCostIncrease = 2f;
        /// <summary>
        /// Duration exposed through TimeInTicks. The default is 4800 ticks.
        /// </summary>
        [SerializeField] private int timeInTicks = 4800;
        [SerializeField] private float spiritualPointsGainedPerWoodBurned = 1f;
        
        public override PerkType Type => PerkType.CorruptedFirewood;

        public override void Apply(PerkId perkId, Modifiers modifiers, Func<int> ticksActive,
            int[] agentIdRestrictions = null,
            PhilosophyType[] philosophicalGroupRestrictions = null,
            BuildingType[] assignedBuildingRestrictions = null,
            QuadrantId[] quadrantRestrictions = null,
            FactionType[] factionRestrictions = null)
        {
            // All five restriction arrays are forwarded for the cost change.
            modifiers.Buildings.TheFire.LightEmitting.CostModifications.Add(perkId, () => fireCostIncrease,
                agentIdRestrictions,
                philosophicalGroupRestrictions,
                assignedBuildingRestrictions,
                quadrantRestrictions,
                factionRestrictions);

            // No restriction arrays are forwarded for the spiritual-point gain, unlike the cost
            // change above.
            modifiers.Buildings.TheFire.SpiritualPointsGainedPerWoodBurnedModifications
                .Add(perkId, () => spiritualPointsGainedPerWoodBurned);
        }

        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.Buildings.TheFire.LightEmitting.CostModifications;
            yield return modifiers.Buildings.TheFire.SpiritualPointsGainedPerWoodBurnedModifications;
        }
        
        /// <summary>
        /// Satisfies ITimeablePerkDefinition by returning the serialized tick count unchanged.
        /// </summary>
        public int TimeInTicks => timeInTicks;
    }
}

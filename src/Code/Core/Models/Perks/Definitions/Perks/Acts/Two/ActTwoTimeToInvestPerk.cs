/*
 * Defines a perk that changes the cost multiplier of all buildings by a constant amount,
 * registered under the perk id with every restriction array forwarded. GetModifications yields
 * that one collection.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Factions;
using RALVALOR.Core.Models.Factions.Philosophical;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Modifications;
using UnityEngine;

namespace RALVALOR.Core.Models.Perks.Definitions.Perks.Acts.Two
{
    [Serializable]
    public class ActTwoTimeToInvestPerk : PerkDefinition
    {
        /// <summary>
        /// Stored with its sign and passed as is, so the default registers -0.1 rather than being
        /// negated in Apply.
        /// </summary>
        [SerializeField] private float buildingCostsChange = -0.1f;

        public override PerkType Type => PerkType.ActTwo_TimeToInvest;

        public override void Apply(PerkId perkId, Modifiers modifiers, Func<int> ticksActive, int[] agentIdRestrictions, PhilosophyType[] philosophicalGroupRestrictions, BuildingType[] assignedBuildingRestrictions, QuadrantId[] quadrantRestrictions, FactionType[] factionRestrictions)
        {
            // The lambda reads the field each time it is called, and ticksActive is not used.
            modifiers.Buildings.AllBuildings.CostsMultiplierModifications.Add(perkId,
                () => buildingCostsChange,
                agentIdRestrictions,
                philosophicalGroupRestrictions,
                assignedBuildingRestrictions,
                quadrantRestrictions,
                factionRestrictions);
        }

        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.Buildings.AllBuildings.CostsMultiplierModifications;
        }
    }
}

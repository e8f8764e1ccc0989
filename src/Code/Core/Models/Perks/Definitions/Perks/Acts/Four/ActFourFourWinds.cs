/*
 * Defines a perk that shortens trade caravan movement time. It registers a constant negative value
 * under the perk's id in the trade caravan movement time modifications and forwards every
 * restriction array unchanged. GetModifications yields that same collection, the only one Apply
 * writes to.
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

namespace RALVALOR.Core.Models.Perks.Definitions.Perks.Acts.Four
{
    [Serializable]
    public class ActFourFourWinds : PerkDefinition
    {
        /// <summary>
        /// Stored as a positive amount and negated in Apply, so the default 0.25 is registered as
        /// -0.25. Unity serializes this private field, so an asset can override the default.
        /// </summary>
        [SerializeField] private float tradeCaravanMovementTimeMultiplierDecrease = 0.25f;

        public override PerkType Type => PerkType.ActFourFourWinds;

        public override void Apply(PerkId perkId, Modifiers modifiers, Func<int> ticksActive, int[] agentIdRestrictions, PhilosophyType[] philosophicalGroupRestrictions, BuildingType[] assignedBuildingRestrictions, QuadrantId[] quadrantRestrictions, FactionType[] factionRestrictions)
        {
            modifiers.Caravans.TradeCaravanModifiers.MovementTimeModifications.Add(perkId,
                () => -tradeCaravanMovementTimeMultiplierDecrease,
                agentIdRestrictions,
                philosophicalGroupRestrictions,
                assignedBuildingRestrictions,
                quadrantRestrictions,
                factionRestrictions);
        }

        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.Caravans.TradeCaravanModifiers.MovementTimeModifications;
        }
    }
}

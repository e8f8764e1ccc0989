/*
 * Adds three entries for the fire's light emission under one perk id: a higher wood cost and
 * larger inner and outer light radius offsets. All three use the same agent, philosophy, building,
 * quadrant and faction restrictions. Each lambda reads its field on every call, so edits to the
 * serialized values after Apply show up in later evaluations. GetModifications returns the three
 * collections in the order Apply fills them.
 */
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
    /// Burning the fire is more expensive but increases the lightning radius increase.
    /// </summary>
    [Serializable]
    public class RavenousFlames : PerkDefinition
    {
        /// <summary>
        /// Added unnegated to the light-emitting cost list. The field comment reads the 0.5 as +50%
        /// wood.
        /// </summary>
        [SerializeField]
        private float woodConsumptionIncrease = 0.5f; // +50% wood consumption

        /// <summary>
        /// Integer offset added to the inner radius. By default it is smaller than the outer offset
        /// of 3.
        /// </summary>
        [SerializeField]
        private int theFireInnerLightRadiusOffsetIncrease = 2;

        /// <summary>
        /// Outer radius offset. With the defaults, the outer edge grows by 3 and the inner edge by
        /// 2.
        /// </summary>
        [SerializeField]
        private int theFireOuterLightRadiusOffsetIncrease = 3;

        public override PerkType Type => PerkType.RavenousFlames;

        public override void Apply(PerkId perkId, Balancing.Modifiers modifiers, Func<int> ticksActive, int[] agentIdRestrictions, FactionModels.Philosophical.PhilosophyType[] philosophicalGroupRestrictions, BuildingType[] assignedBuildingRestrictions, QuadrantId[] quadrantRestrictions, FactionModels.FactionType[] factionRestrictions)
        {
            modifiers.Buildings.TheFire.LightEmitting.CostModifications.Add(perkId, () => woodConsumptionIncrease, agentIdRestrictions, philosophicalGroupRestrictions, assignedBuildingRestrictions, quadrantRestrictions, factionRestrictions);
            modifiers.Buildings.TheFire.LightEmitting.InnerRadiusOffsetModifications.Add(perkId, () => theFireInnerLightRadiusOffsetIncrease, agentIdRestrictions, philosophicalGroupRestrictions, assignedBuildingRestrictions, quadrantRestrictions, factionRestrictions);
            modifiers.Buildings.TheFire.LightEmitting.OuterRadiusOffsetModifications.Add(perkId, () => theFireOuterLightRadiusOffsetIncrease, agentIdRestrictions, philosophicalGroupRestrictions, assignedBuildingRestrictions, quadrantRestrictions, factionRestrictions);
        }

        public override IEnumerable<IModifications> GetModifications(Balancing.Modifiers modifiers)
        {
            yield return modifiers.Buildings.TheFire.LightEmitting.CostModifications;
            yield return modifiers.Buildings.TheFire.LightEmitting.InnerRadiusOffsetModifications;
            yield return modifiers.Buildings.TheFire.LightEmitting.OuterRadiusOffsetModifications;
        }
    }
}

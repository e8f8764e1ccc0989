/*
 * Defines a flood perk that registers three value lambdas under its perk id: a spiritual-need
 * interval value, a movement-time value and a building production outcome value. These Add calls
 * receive only the id and the delegate, so none of the restriction arrays that Apply receives are
 * forwarded to them. GetModifications yields the same three collections in the same order as
 * Apply.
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

namespace RALVALOR.Core.Models.Perks.Definitions.Perks.FloodPerks
{
    [Serializable]
    public class GreaterToads : PerkDefinition
    {
        [Header("Spiritual Need from Ritual")]
        [SerializeField]
        private float spiritualNeedIntervalOffset = 3f;

        [Header("Movement Speed")]
        [SerializeField]
        private float movementSpeedModifier = 1.5f;

        [Header("Production")]
        [SerializeField]
        private float productionModifier = 1.3f;

        public override PerkType Type => PerkType.GreaterToads;

        /// <summary>
        /// Each lambda captures this and reads its field at call time, so the defaults 3, 1.5 and
        /// 1.3 hold only until the serialized asset supplies other values.
        /// </summary>
        public override void Apply(
            PerkId perkId,
            Modifiers modifiers,
            Func<int> ticksActive,
            int[] agentIdRestrictions,
            PhilosophyType[] philosophicalGroupRestrictions,
            BuildingType[] assignedBuildingRestrictions,
            QuadrantId[] quadrantRestrictions,
            FactionType[] factionRestrictions)
        {
            modifiers.Agent.Needs.Spiritual.NeedIncreaseIntervalModifications.Add(
                perkId,
                () => this.spiritualNeedIntervalOffset);

            modifiers.Agent.Movement.MovementTimeModifications.Add(
                perkId,
                () => this.movementSpeedModifier);

            modifiers.Buildings.AllBuildings.ProductionOutcomeModifications.Add(
                perkId,
                () => this.productionModifier);
        }

        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.Agent.Needs.Spiritual.NeedIncreaseIntervalModifications;
            yield return modifiers.Agent.Movement.MovementTimeModifications;
            yield return modifiers.Buildings.AllBuildings.ProductionOutcomeModifications;
        }
    }
}

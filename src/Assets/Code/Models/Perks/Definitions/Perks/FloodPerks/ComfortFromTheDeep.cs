/*
 * Defines a flood perk that registers three value delegates with the shared modifier sets under
 * its perk id: a fear offset and a discontent offset for agents, and a water-death probability.
 * Each registration forwards all five restriction arrays unchanged, so the same agent, philosophy,
 * building, quadrant and faction scope limits every effect. GetModifications names the same three
 * collections that Apply writes to, so the two methods must be edited together.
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
    public class ComfortFromTheDeep : PerkDefinition
    {
        /// <summary>
        /// These are serialized private fields, so the initializers are only defaults and any
        /// values saved on the asset in the Unity inspector replace them.
        /// </summary>
        [Header("Fear")]
        [SerializeField]
        private int fearOffset = -35;

        [Header("Discontent")]
        [SerializeField]
        private int discontentOffset = -10;

        [Header("Tentacles")]
        [SerializeField]
        private float tentacleChance = .20f;

        public override PerkType Type => PerkType.ComfortFromTheDeep;

        /// <summary>
        /// Passes method groups rather than numbers, so each collection reads the field whenever it
        /// evaluates the delegate, and a later change to the serialized value takes effect without
        /// calling Apply again.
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
            modifiers.Agent.Fear.FearOffsetModifications.Add(
                perkId,
                this.GetFearOffset,
                agentIdRestrictions,
                philosophicalGroupRestrictions,
                assignedBuildingRestrictions,
                quadrantRestrictions,
                factionRestrictions);

            modifiers.Agent.Discontent.Modifications.Add(
                perkId,
                this.GetDiscontentOffset,
                agentIdRestrictions,
                philosophicalGroupRestrictions,
                assignedBuildingRestrictions,
                quadrantRestrictions,
                factionRestrictions);

            modifiers.Death.WaterDeath.ProbabilityModifications.Add(
                perkId,
                this.GetTentacleChance,
                agentIdRestrictions,
                philosophicalGroupRestrictions,
                assignedBuildingRestrictions,
                quadrantRestrictions,
                factionRestrictions);
        }

        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.Agent.Fear.FearOffsetModifications;
            yield return modifiers.Agent.Discontent.Modifications;
            yield return modifiers.Death.WaterDeath.ProbabilityModifications;
        }

        /// <summary>
        /// The int offsets convert implicitly to float, so the default -35 is returned as -35f.
        /// </summary>
        private float GetFearOffset() =>
            this.fearOffset;

        private float GetDiscontentOffset() =>
            this.discontentOffset;

        private float GetTentacleChance() =>
            this.tentacleChance;
    }
}

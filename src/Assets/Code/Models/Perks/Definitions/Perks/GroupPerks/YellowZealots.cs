/*
 * Defines a group perk that changes no modifier collections: Apply registers nothing and
 * GetModifications yields nothing. Its values reach the game only through the
 * IDecayablePerkDefinition properties, which expose a starting value, a decay per time unit and a
 * decay time in ticks.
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

namespace RALVALOR.Core.Models.Perks.Definitions.Perks.GroupPerks
{
    [Serializable]
    public class YellowZealots : PerkDefinition, IDecayablePerkDefinition
    {
        [SerializeField]
        private int yellowGroupLikeScoreIncrease = 25;

        [SerializeField]
        private float yellowGroupLikeDecayPerTimeUnit = 0.8333333f;

        /// <summary>
        /// The expression 1 * 60 * 8 evaluates to 480 ticks.
        /// </summary>
        [SerializeField]
        private int decayTimeInTicks = 1 * 60 * 8;

        public override PerkType Type => PerkType.YellowZealots;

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

        }

        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield break;
        }

        /// <summary>
        /// The int field converts to float, and the starting value of 25 spans about 30 steps of
        /// the 0.8333333 decay.
        /// </summary>
        public float StartingValue =>
            this.yellowGroupLikeScoreIncrease;

        public float DecayPerTimeUnit =>
            this.yellowGroupLikeDecayPerTimeUnit;

        public int DecayTimeInTicks =>
            this.decayTimeInTicks;
    }
}

/*
 * Defines a personality perk that lowers dark-tile movement time for agents whose neuroticism
 * trait is exactly 3. Matches checks eligibility. Apply adds one negated lambda under perkId to
 * the dark-tile movement time modifications, and GetModifications yields that collection.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Attributes;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Factions;
using RALVALOR.Core.Models.Factions.Philosophical;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Modifications;
using UnityEngine;

namespace RALVALOR.Core.Models.Perks.Definitions.Perks.AgentPerks
{
    [Serializable]
    public class Skittish : PerkDefinition, IPersonalityPerkDefinition
    {
        [SerializeField]
        private float movementTimeMultiplierReduction = .25F;

        public override PerkType Type => PerkType.Skittish;

        /// <summary>
        /// This is strict equality on the trait Value: 3 matches and every other value does not.
        /// </summary>
        public bool Matches(IBasicTraits basicTraits)
        {
            return basicTraits.Neuroticism.Value == 3;
        }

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
            // The positive field is negated here, so the default 0.25 registers -0.25. A negative
            // field would register a positive value instead.
            modifiers.Agent.Movement.DarkTileMovementTimeModifications.Add(
                perkId,
                () => -movementTimeMultiplierReduction,
                agentIdRestrictions,
                philosophicalGroupRestrictions,
                assignedBuildingRestrictions,
                quadrantRestrictions,
                factionRestrictions);
        }

        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.Agent.Movement.DarkTileMovementTimeModifications;
        }
    }
}

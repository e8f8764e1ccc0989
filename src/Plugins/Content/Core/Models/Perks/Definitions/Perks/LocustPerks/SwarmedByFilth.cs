/*
 * Adds two entries under one perk id: a positive discontent value and a positive movement-time
 * value, each using the same restriction arrays. It reports both collections in the same order. It
 * has no duration or decay members.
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

namespace RALVALOR.Core.Models.Perks.Definitions.Perks.LocustPerks
{
    [Serializable]
    public class SwarmedByFilth : PerkDefinition
    {
        public override PerkType Type => PerkType.SwarmedByFilth;

        /// <summary>
        /// Default 15 is added as given, opposite in sign to the RegalCloakPerk entry.
        /// </summary>
        [SerializeField] private float discontentIncrease = 15f;
        /// <summary>
        /// Goes to MovementTimeModifications, the same collection RestlessNights adds 0.25 to.
        /// </summary>
        [SerializeField] private float movementIncrease = 0.2f;
        
        public override void Apply(PerkId perkId, Modifiers modifiers,
            Func<int> ticksActive,
            int[] agentIdRestrictions, PhilosophyType[] philosophicalGroupRestrictions,
            BuildingType[] assignedBuildingRestrictions, QuadrantId[] quadrantRestrictions,
            FactionType[] factionRestrictions)
        {
            // Both lambdas read their fields on each call rather than capturing the values at
            // application.
            modifiers.Agent.Discontent.Modifications.Add(perkId, 
                () => discontentIncrease,
                agentIdRestrictions, philosophicalGroupRestrictions, assignedBuildingRestrictions,
                quadrantRestrictions, factionRestrictions);
            modifiers.Agent.Movement.MovementTimeModifications.Add(perkId, 
                () => movementIncrease,
                agentIdRestrictions, philosophicalGroupRestrictions, assignedBuildingRestrictions,
                quadrantRestrictions, factionRestrictions);
        }
        /// <summary>
        /// The order of the yields follows the order of the Add calls in Apply.
        /// </summary>
        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.Agent.Discontent.Modifications;
            yield return modifiers.Agent.Movement.MovementTimeModifications;
        }
    }
}

/*
 * Applies two entries under one perk id: a negative sleep need-increase interval and a positive
 * agent movement-time entry. Both are scoped by the same restriction arrays. GetModifications
 * yields the two collections in the same order as Apply.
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
    public class RestlessNights : PerkDefinition
    {
        public override PerkType Type => PerkType.RestlessNights;

        /// <summary>
        /// Default 1 is a magnitude negated in Apply, giving -1 on the sleep interval.
        /// </summary>
        [SerializeField] private float sleepIntervalDecrease = 1f;
        /// <summary>
        /// Added positive, so the default gives +0.25 on movement time.
        /// </summary>
        [SerializeField] private float movementTimeIncrease = 0.25f;
        
        public override void Apply(PerkId perkId, Modifiers modifiers,
            Func<int> ticksActive,
            int[] agentIdRestrictions, PhilosophyType[] philosophicalGroupRestrictions,
            BuildingType[] assignedBuildingRestrictions, QuadrantId[] quadrantRestrictions,
            FactionType[] factionRestrictions)
        {
            // Negated inside the lambda, so the field stays positive in serialized data.
            modifiers.Agent.Needs.Sleep.NeedIncreaseIntervalModifications.Add(perkId, 
                () => -sleepIntervalDecrease,
                agentIdRestrictions, philosophicalGroupRestrictions, assignedBuildingRestrictions,
                quadrantRestrictions, factionRestrictions);
            modifiers.Agent.Movement.MovementTimeModifications.Add(perkId, 
                () => movementTimeIncrease,
                agentIdRestrictions, philosophicalGroupRestrictions, assignedBuildingRestrictions,
                quadrantRestrictions, factionRestrictions);
        }

        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            // Yields both collections Apply writes to. Any new Add in Apply needs a matching yield
            // here.
            yield return modifiers.Agent.Needs.Sleep.NeedIncreaseIntervalModifications;
            yield return modifiers.Agent.Movement.MovementTimeModifications;
        }
    }
}

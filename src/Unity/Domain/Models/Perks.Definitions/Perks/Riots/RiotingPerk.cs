using System;
using System.Collections.Generic;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models.Agents.Variations;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Factions;
using RALVALOR.Core.Models.Factions.Philosophical;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Modifications;
using UnityEngine;

namespace RALVALOR.Core.Models.Perks.Definitions.Perks.Riots
{
    /// <summary>
    /// Timed perk that puts agents into a riot for riotDuration ticks. Apply registers five
    /// modifications under the perk id with identical restrictions: movement time, explore radius,
    /// rioting score, discontent and retreat-to-light score. GetModifications yields the same five
    /// collections, except that discontent comes last.
    /// </summary>
    [Serializable]
    public class RiotingPerk : PerkDefinition, ITimeablePerkDefinition
    {
        /// <summary>
        /// Returned unchanged by TimeInTicks; the default is 480 ticks.
        /// </summary>
        [SerializeField]
        private int riotDuration = 480;

        /// <summary>
        /// This is stored as a positive amount and negated in Apply, so the default 0.5 becomes
        /// -0.5 on movement time.
        /// </summary>
        [SerializeField]
        private float movementTimeDecrease = 0.5f;

        /// <summary>
        /// Unlike the Decrease fields, this value carries its own sign and is passed as is. By
        /// default it shrinks the explore radius by 2.
        /// </summary>
        [SerializeField]
        private int exploreRadiusOffset = -2;

        /// <summary>
        /// A large positive offset (default 1000) added to the rioting behaviour score.
        /// </summary>
        [SerializeField]
        private int riotingScoreOffset = 1000;

        /// <summary>
        /// Negated in Apply, so the default of 25 offsets discontent by -25. Entering a negative
        /// number here would raise discontent.
        /// </summary>
        [SerializeField]
        private int tribeDiscontentDecrease = 25;

        /// <summary>
        /// Passed as is, so the default of -200 lowers the retreat-to-light behaviour score.
        /// </summary>
        [SerializeField]
        private int retreatToLightScoreOffset = -200;

        public override PerkType Type => PerkType.RiotingPerk;

        public override void Apply(PerkId perkId, Modifiers modifiers, Func<int> ticksActive,
            int[] agentIdRestrictions, PhilosophyType[] philosophicalGroupRestrictions,
            BuildingType[] assignedBuildingRestrictions, QuadrantId[] quadrantRestrictions, FactionType[] factionRestrictions)
        {
            // Each lambda reads its field when it is evaluated, so the negation happens on every
            // read, not once when Apply runs.
            modifiers.Agent.Movement.MovementTimeModifications.Add(perkId,
                () => -movementTimeDecrease,
                agentIdRestrictions, philosophicalGroupRestrictions, assignedBuildingRestrictions, quadrantRestrictions, factionRestrictions);

            modifiers.Agent.Exploration.ExploreRadiusModifications.Add(perkId,
                () => exploreRadiusOffset,
                agentIdRestrictions, philosophicalGroupRestrictions, assignedBuildingRestrictions, quadrantRestrictions, factionRestrictions);

            modifiers.Agent.Behaviour.RiotingScoreModifications.Add(perkId,
                () => riotingScoreOffset,
                agentIdRestrictions, philosophicalGroupRestrictions, assignedBuildingRestrictions, quadrantRestrictions, factionRestrictions);
            
            modifiers.Agent.Discontent.Modifications.Add(perkId,
                () => -tribeDiscontentDecrease,
                agentIdRestrictions, philosophicalGroupRestrictions, assignedBuildingRestrictions, quadrantRestrictions, factionRestrictions);
            
            modifiers.Agent.Behaviour.RetreatToLightScoreModifications.Add(perkId,
                () => retreatToLightScoreOffset,
                agentIdRestrictions, philosophicalGroupRestrictions, assignedBuildingRestrictions, quadrantRestrictions, factionRestrictions);
        }

        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.Agent.Movement.MovementTimeModifications;
            yield return modifiers.Agent.Exploration.ExploreRadiusModifications;
            yield return modifiers.Agent.Behaviour.RiotingScoreModifications;
            yield return modifiers.Agent.Behaviour.RetreatToLightScoreModifications;
            yield return modifiers.Agent.Discontent.Modifications;
        }

        public int TimeInTicks => riotDuration;

    }
}

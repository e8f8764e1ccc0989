/*
 * Defines a three-choice rare event about a random tinkery worker. It becomes available once at
 * least two agents work at the tinkery and enough ticks have passed. The first two options each
 * grant a perk, and option three applies nothing.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.Perks.Definitions;
using RALVALOR.Core.Util.Randomness;
using UnityEngine;
using UnityEngine.Localization;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.RareEvents
{
    [System.Serializable]
    public class FewExtraMinds : WeightedEventDefinition
    {
        public override EventId Id => EventId.FewExtraMinds;
        public override EventType Type => EventType.Regular;

        /// <summary>
        /// Only the time threshold is configurable; the minimum of two tinkers is fixed in
        /// ConditionsFulfilled.
        /// </summary>
        [Header("Conditions")]
        [SerializeField]
        private int minimumTicks = 1440;
        
        public override IEnumerable<EventOption> AvailableOptions { get; } = new[] { EventOption.One, EventOption.Two, EventOption.Three };
        public override EventChainId EventChainId => EventChainId.FewExtraMinds;
        
        public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context, IEventChainContext eventChainContext)
        {
            // An array, so the length check and the random pick share one enumeration.
            var tinkers = environment.Agents.Where(agent => agent.IsAssignedTo(BuildingType.Tinkery)).ToArray();
            
            // Early return leaves context.Agent unchanged. For example, 1 tinker at 2000 ticks
            // fails, while 2 tinkers at 1440 ticks pass.
            if (tinkers.Length < 2 || environment.TimeInTicks < this.minimumTicks)
            {
                return false;
            }

            // At least two tinkers exist at this point, so the pick always has a candidate.
            context.Agent = tinkers.TakeRandomOne();
            return true;
        }

        public override void OptionOneSelect(
            IMessageEnvironment environment,
            IMessageContext context,
            IEventEffects effects,
            IEventChainContext eventChainContext) => 
            effects.AddPerk(PerkType.CuriousExplorers);
        
        public override void OptionTwoSelect(
            IMessageEnvironment environment,
            IMessageContext context,
            IEventEffects effects,
            IEventChainContext eventChainContext) => 
            effects.AddPerk(PerkType.BoredomBreedsCreativity);
        
        /// <summary>
        /// Declining option: the empty body applies no effect.
        /// </summary>
        public override void OptionThreeSelect(
            IMessageEnvironment environment,
            IMessageContext context,
            IEventEffects effects,
            IEventChainContext eventChainContext) { }
    }
}

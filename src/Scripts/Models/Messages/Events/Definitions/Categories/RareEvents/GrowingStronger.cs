/*
 * Defines a three-choice rare event that is available whenever at least one outpost fire exists.
 * It has no time or population threshold and attaches no agent. Option one grants SpreadingFar,
 * option two grants BiggerOutposts, and option three applies nothing.
 */
using System.Collections.Generic;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.Perks.Definitions;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.RareEvents
{
    [System.Serializable]
    public class GrowingStronger : WeightedEventDefinition
    {
        public override EventId Id => EventId.GrowingStronger;
        public override EventType Type => EventType.Regular;

        public override IEnumerable<EventOption> AvailableOptions { get; } =
            new[] { EventOption.One, EventOption.Two, EventOption.Three };
        public override EventChainId EventChainId => EventChainId.GrowingStronger;
        
        public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context, IEventChainContext eventChainContext)
        {
            // The building count from the environment is the whole condition, so zero outpost
            // fires blocks the event.
            return environment.GetNumberOfBuildings(BuildingType.OutpostFire) >= 1;
        }

        public override void OptionOneSelect(
            IMessageEnvironment environment,
            IMessageContext context,
            IEventEffects effects,
            IEventChainContext eventChainContext) =>
            effects.AddPerk(PerkType.SpreadingFar);

        public override void OptionTwoSelect(
            IMessageEnvironment environment,
            IMessageContext context,
            IEventEffects effects,
            IEventChainContext eventChainContext) =>
            effects.AddPerk(PerkType.BiggerOutposts);
        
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

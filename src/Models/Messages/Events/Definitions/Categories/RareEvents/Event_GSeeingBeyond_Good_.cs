/*
 * Defines the good outcome of the seeing-beyond chain: a scheduled event whose single option
 * grants the beasts-vision perk. It overrides no eligibility check and stores nothing on the
 * context.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.Perks.Definitions;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.RareEvents
{
    [Serializable]
    public class GSeeingBeyondGood : EventDefinition, IScheduledEventDefinition
    {
        #region Properties

        public override EventId Id => EventId.GSeeingBeyondGood;

        public override EventType Type => EventType.Regular;

        public override EventChainId EventChainId => EventChainId.GSeeingBeyond;
        public override IEnumerable<EventOption> AvailableOptions { get; } = new[] { EventOption.One };
        #endregion

        #region Methods

        public override void OptionOneSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            // The perk is added with no building or agents, unlike the bad outcome, which targets
            // the chosen agents.
            effects.AddPerk(PerkType.BeastsVision); 
        }
        #endregion
    }
}

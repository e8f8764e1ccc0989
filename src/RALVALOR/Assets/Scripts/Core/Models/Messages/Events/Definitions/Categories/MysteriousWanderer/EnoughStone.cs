/*
 * Defines a single-option event in the mysterious wanderer chain. It becomes available once the
 * center quadrant holds at least 50 stone, and accepting it trades that stone for green spiritual
 * upgrade progress.
 */
namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.MysteriousWanderer
{
    using System;
    using Definitions;
    using Chains;
    using System.Collections.Generic;
    using ResourceStorages;
    using SpiritualUpgrades;
    using Quadrants;

    [Serializable]
    public class EnoughStone : EventDefinition, IScheduledEventDefinition
    {
#region Interface Implementation

        public override EventId Id => EventId.EnoughStone;
        public override EventType Type => EventType.Regular;
        
        public override IEnumerable<EventOption> AvailableOptions { get; } = new[]
        {
            EventOption.One
        };

        public override EventChainId EventChainId => EventChainId.MysteriousWanderer;

        public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context, IEventChainContext eventChainContext)
        {
            // The threshold equals the 50 removed in option one, so the event is offered only
            // while center storage can cover the whole cost.
            return environment.GetAmountInStorage(ResourceType.Stone, QuadrantId.Center) >= 50f;
        }
        
        public override void OptionOneSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            effects.RemoveAmountFromStorage(ResourceType.Stone, 50);
            effects.IncrementSpiritualUpgradeProgress(SpiritualUpgradeTreeType.Green, 100);
        }
 #endregion
    }
}

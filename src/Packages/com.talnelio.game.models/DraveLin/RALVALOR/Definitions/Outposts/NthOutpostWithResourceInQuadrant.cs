/*
 * Serves as the base for outpost events. A subclass names a resource type and a number, the
 * trigger listens for outpost-fire placements with that number, and the event qualifies only when
 * the context quadrant holds that resource. All subclasses share one chain id and a single option.
 */
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.ResourceStorages;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.OutpostEstablished
{
    [System.Serializable]
    public abstract class NthOutpostWithResourceInQuadrant : TriggeredEventDefinition
    {
        protected abstract ResourceType QuadrantResourceType { get; }

        protected abstract int NthOutpost { get; }

        public override System.Collections.Generic.IEnumerable<EventOption> AvailableOptions => new[]
        {
            EventOption.One,
        };

        public override EventChainId EventChainId => EventChainId.OutpostWithResourceInQuadrant;

        public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context, IEventChainContext eventChainContext)
        {
            // The quadrant comes from the message context, the same one the subclasses' perks are
            // scoped to.
            return environment.QuadrantHasResource(context.QuadrantId, QuadrantResourceType);
        }

        public override void TriggeredBy(IMessageTriggers triggers, IMessageContext context)
        {
            // NthOutpost is passed unchanged, so Outpost2Relics registers with 2 and
            // Outpost6CopperOre with 6.
            triggers.OnBuildingPlaced(Buildings.BuildingType.OutpostFire, NthOutpost);
        }
    }
}

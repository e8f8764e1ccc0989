/*
 * Defines a scheduled single-option event in the Tinkery_GreenMedicine chain. It is offered when
 * the chain's quadrant stores at least 10 green medicine, DisappointedTinkers has not been shown,
 * and some agent works at the tinkery. Accepting trades 10 green medicine for 100 research points.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Localization;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.Tinkery
{
    [System.Serializable]
    public class TinkersDelight : EventDefinition, IScheduledEventDefinition
    {
        public override EventId Id => EventId.TinkersDelight;
        public override EventType Type => EventType.Regular;

        public override RALVALOR.Core.Models.Messages.Events.Chains.EventChainId EventChainId => Chains.EventChainId.Tinkery_GreenMedicine;
        public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context, RALVALOR.Core.Models.Messages.Events.Chains.IEventChainContext eventChainContext)
        {
            // The quadrant comes from the chain context, and the amount check is inclusive, so
            // exactly 10 passes.
            if (environment.GetAmountInStorage(ResourceStorages.ResourceType.GreenMedicine, eventChainContext.Quadrant) >= 10
                && !environment.EventWasShown(EventId.DisappointedTinkers)
                && environment.Agents.Any(agent => agent.IsAssignedTo(Buildings.BuildingType.Tinkery)))
            {
                return true;
            }
            return false;
        }

        public override void OptionOneSelect(
            IMessageEnvironment environment,
            IMessageContext context,
            IEventEffects effects,
            RALVALOR.Core.Models.Messages.Events.Chains.IEventChainContext eventChainContext
        )
        {
            // The 10 removed here matches the threshold checked in ConditionsFulfilled.
            effects.RemoveAmountFromStorage(ResourceStorages.ResourceType.GreenMedicine, 10);
            effects.AddAmountToStorage(ResourceStorages.ResourceType.ResearchPoints, 100);
        }

        public override IEnumerable<EventOption> AvailableOptions { get; } = new[] { EventOption.One };
    }
}

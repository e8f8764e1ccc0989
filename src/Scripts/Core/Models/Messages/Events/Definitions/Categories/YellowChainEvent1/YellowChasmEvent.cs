/*
 * Defines the YellowChainEvent1 step that may follow TheFirstSigns answered with option one, using
 * a window argument of 30 rather than the 120 used by later steps. Option one costs 150 Influence
 * and is the answer PersecutionOfTheWickedEvent requires. Option two changes nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.Perks.Definitions;
using RALVALOR.Core.Models.ResourceStorages;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.YellowChainEvent1
{
	[System.Serializable]
	public class YellowChasmEvent : WeightedEventDefinition
	{
		public override EventId Id => EventId.YellowChasm;
		public override EventType Type => EventType.Regular;
		public override EventChainId EventChainId => EventChainId.YellowChainEvent1;

		public override IEnumerable<EventOption> AvailableOptions { get; } = new[] { EventOption.One, EventOption.Two };

		public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context, IEventChainContext eventChainContext)
		{
			return 	environment.EventWasShown(EventId.TheFirstSigns, EventOption.One, 30);
		}

		public override void OptionOneSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
		{
			// The cost is fixed in code, not a serialized field like the costs in WeirdSpawnAct3.
			effects.RemoveAmountFromStorage(ResourceType.Influence, 150);
		}

		public override void OptionTwoSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
		{
		}
	}
}

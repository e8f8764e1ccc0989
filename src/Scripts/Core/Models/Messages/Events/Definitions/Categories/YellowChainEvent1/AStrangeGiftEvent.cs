/*
 * Defines a regular, weighted event in the YellowChainEvent1 chain that appears only in larger
 * settlements. It lets the player choose between two perks, DeepDreams or WastedGift. Neither
 * option touches agents or resources here; each only adds its perk through the effects object.
 */
using System.Collections.Generic;
using UnityEngine;
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.Perks.Definitions;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.YellowChainEvent1
{
	[System.Serializable]
	public class AStrangeGiftEvent : WeightedEventDefinition
	{
		public override EventId Id => EventId.AStrangeGift;
		public override EventType Type => EventType.Regular;
		public override EventChainId EventChainId => EventChainId.YellowChainEvent1;
		
		public override IEnumerable<EventOption> AvailableOptions { get; } = new[] { EventOption.One, EventOption.Two };

		[Header("Conditions")]
		[SerializeField] private int numberOfAgents = 39;

		public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context, IEventChainContext eventChainContext)
		{
			// The comparison is strictly greater, so with the default 39 the event needs at least
			// 40 agents.
			return environment.NumberOfAgents > numberOfAgents;
		}

		public override void OptionOneSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
		{
			effects.AddPerk(PerkType.DeepDreams);
		}

		public override void OptionTwoSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
		{
			effects.AddPerk(PerkType.WastedGift);
		}
	}
}

/*
 * Defines the YellowChainEvent1 step that follows TheSignsAreEverywhere answered with option two,
 * or PersecutionOfTheWicked answered with option three. Option one removes half the agents and
 * adds the YellowZealots perk. Option two removes every agent and adds TheYellowCollapse.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.Perks.Definitions;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.YellowChainEvent1
{
	[System.Serializable]
	public class NightOfTheOrangeRobesEvent : WeightedEventDefinition
	{
		public override EventId Id => EventId.NightOfTheOrangeRobes;
		public override EventType Type => EventType.Regular;
		public override EventChainId EventChainId => EventChainId.YellowChainEvent1;

		public override IEnumerable<EventOption> AvailableOptions { get; } = new[] { EventOption.One, EventOption.Two };

		public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context, IEventChainContext eventChainContext)
		{
			// Both checks pass the same window argument, 120, to EventWasShown.
			return environment.EventWasShown(EventId.TheSignsAreEverywhere, EventOption.Two, 120) || 
			       environment.EventWasShown(EventId.PersecutionOfTheWicked, EventOption.Three, 120);
		}

		public override void OptionOneSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
		{
			// ToArray copies the agents, so the loop below walks a fixed list whatever
			// LetAgentDisappear does to environment.Agents.
			Agent[] agentsTemp = environment.Agents.ToArray();

			// Takes the first floor(n / 2) agents in list order, not at random: 7 agents remove 3,
			// and 1 agent removes none.
			foreach (Agent agent in agentsTemp.Take(Mathf.FloorToInt(agentsTemp.Length / 2f)))
			{
				effects.LetAgentDisappear(agent);
			}

			effects.AddPerk(PerkType.YellowZealots);
		}

		public override void OptionTwoSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
		{
			foreach (Agent agent in environment.Agents)
			{
				effects.LetAgentDisappear(agent);
			}

			effects.AddPerk(PerkType.TheYellowCollapse);
		}
	}
}

/*
 * Defines the YellowChainEvent1 step that is unlocked by YellowChasm option one. Options one and
 * two remove the first quarter or the first half of the agents, then raise or lower tolerance by
 * one. Option three has no effect, yet choosing it is one of the conditions
 * NightOfTheOrangeRobesEvent checks for.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Messages.Events.Chains;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.YellowChainEvent1
{
	[System.Serializable]
	public class PersecutionOfTheWickedEvent : WeightedEventDefinition
	{
		public override EventId Id => EventId.PersecutionOfTheWicked;
		public override EventType Type => EventType.Regular;
		public override EventChainId EventChainId => EventChainId.YellowChainEvent1;

		public override IEnumerable<EventOption> AvailableOptions { get; } = new[] { EventOption.One, EventOption.Two, EventOption.Three };

		public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context, IEventChainContext eventChainContext)
		{
			return
				environment.EventWasShown(EventId.YellowChasm, EventOption.One, 120);
		}

		public override void OptionOneSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
		{
			Agent[] agentsTemp = environment.Agents.ToArray();

			// Takes the floor of a quarter, in list order: 10 agents remove 2, and fewer than 4
			// agents remove none.
			foreach (Agent agent in agentsTemp.Take(Mathf.FloorToInt(agentsTemp.Length / 4f)))
			{
				effects.LetAgentDisappear(agent);
			}

			effects.IncreaseTolerance(1);
		}

		public override void OptionTwoSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
		{
			Agent[] agentsTemp = environment.Agents.ToArray();

			// Takes the floor of a half in list order, so 10 agents remove 5 and 3 agents remove
			// 1.
			foreach (Agent agent in agentsTemp.Take(Mathf.FloorToInt(agentsTemp.Length / 2f)))
			{
				effects.LetAgentDisappear(agent);
			}

			effects.DecreaseTolerance(1);
		}

		/// <summary>
		/// Changes nothing here; NightOfTheOrangeRobesEvent tests whether this option was chosen.
		/// </summary>
		public override void OptionThreeSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
		{
		}
	}
}

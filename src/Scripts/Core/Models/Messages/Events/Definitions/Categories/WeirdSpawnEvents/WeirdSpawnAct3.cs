/*
 * Defines an act-three event that either gives a random set of agents the LowSpiritualWeird perk
 * or lets the player pay Influence, Copper or a Relic instead. ConditionsFulfilled decides whether
 * the event may appear and also picks the affected agents. It stores them in context.Agents, which
 * OptionOneSelect reads back, so the condition check must run before option one is applied.
 * Options two to four each check the Center quadrant storage against their configured cost, and
 * the matching select removes that cost. TriggeredBy ties the event to the time of day changing to
 * Day.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using RALVALOR.Core.Attributes;
using RALVALOR.Core.Localization;
using RALVALOR.Core.Models.Acts;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Light;
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.Perks.Definitions;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Util.Randomness;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.WeirdSpawnEvents
{
	[System.Serializable]
	public class WeirdSpawnAct3 : TriggeredEventDefinition
	{
		public override EventId Id => EventId.WeirdSpawnAct3;
		public override EventChainId EventChainId => EventChainId.WeirdSpawnAct3;

		public override IEnumerable<EventOption> AvailableOptions => new[] { EventOption.One, EventOption.Two, EventOption.Three, EventOption.Four };

		[Header("Conditions")]
		[SerializeField] private int baseAgents = 1;
		/// <summary>
		/// A fraction of NumberOfAgents, not a percentage: with 0.1 and 50 agents, the event stops
		/// appearing once 5 agents already have the weird perk.
		/// </summary>
		[SerializeField] private float maxWeirdAgentPercentage = 0.1f;
		/// <summary>
		/// Used as a divisor in ConditionsFulfilled: a value of 10 adds one extra chosen agent per
		/// 10 agents.
		/// </summary>
		[SerializeField] private int percentageOfAgentsConverted = 10;

		[Header("Options")]
		[SerializeField] private int influenceCost = 100;
		[SerializeField] private int copperCost = 100;
		[SerializeField] private int relicCost = 1;

		public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context, IEventChainContext eventChainContext)
		{
			// The event may appear only in act three and only while no disaster is active.
			if (environment.CurrentAct != ActId.Three || environment.CurrentDisaster.HasValue)
				return false;

			// The comparison uses >=, so a settlement of zero agents also blocks the event, since
			// 0 >= 0.1 * 0.
			if (environment.Agents.Count(agent => environment.AgentHasPerk(agent.Id, PerkType.LowSpiritualWeird)) >= maxWeirdAgentPercentage * environment.NumberOfAgents)
				return false;

			List<Agent> agentsWithoutWeirdPerk =
				environment.Agents.Where(agent => !environment.AgentHasPerk(agent.Id, PerkType.LowSpiritualWeird)).ToList();

			// Requests baseAgents plus floor(NumberOfAgents / percentageOfAgentsConverted) agents
			// from those without the perk; with the defaults and 50 agents that is 1 + 5 = 6. The
			// result stays in context.Agents for OptionOneSelect.
			context.Agents = agentsWithoutWeirdPerk.TakeRandom(baseAgents + Mathf.FloorToInt((float)environment.NumberOfAgents / percentageOfAgentsConverted));

			return true;
		}

		public override void OptionOneSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
		{
			// These are the agents chosen in ConditionsFulfilled, not a fresh selection.
			Agent[] agents = context.Agents.ToArray(); 
			effects.AddPerk(PerkType.LowSpiritualWeird, agents);
		}

		public override void OptionTwoSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
		{
			effects.RemoveAmountFromStorage(ResourceType.Influence, influenceCost);
		}

		public override bool OptionTwoConditionsMet(IMessageEnvironment environment, IMessageContext context, IEventChainContext eventChainContext)
		{
			// Only the Center quadrant's Influence is checked; the option is available when it
			// holds at least influenceCost.
			return environment.GetAmountInStorage(ResourceType.Influence, QuadrantId.Center) >= influenceCost;
		}

		public override void OptionThreeSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
		{
			effects.RemoveAmountFromStorage(ResourceType.Copper, copperCost);
		}

		public override bool OptionThreeConditionsMet(IMessageEnvironment environment, IMessageContext context, IEventChainContext eventChainContext)
		{
			return environment.GetAmountInStorage(ResourceType.Copper, QuadrantId.Center) >= copperCost;
		}

		public override void OptionFourSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
		{
			effects.RemoveAmountFromStorage(ResourceType.Relic, relicCost);
		}

		public override bool OptionFourConditionsMet(IMessageEnvironment environment, IMessageContext context, IEventChainContext eventChainContext)
		{
			return environment.GetAmountInStorage(ResourceType.Relic, QuadrantId.Center) >= relicCost;
		}

		public override void TriggeredBy(IMessageTriggers triggers, IMessageContext context)
		{
			// Subscribes this event to the trigger for the time of day changing to Day.
			triggers.OnTimeOfDayChanged(TimeOfDay.Day);
		}
	}
}

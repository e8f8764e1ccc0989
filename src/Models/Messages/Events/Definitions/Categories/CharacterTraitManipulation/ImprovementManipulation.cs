/*
 * Defines a two-option regular event in the trait-manipulation chain that fires from act three on,
 * when there are more agents than the minimum and no agent's agreeableness is above a cap.
 * ConditionsFulfilled stores a random agent in the message context, and option one later sets that
 * agent's agreeableness. Option two spends influence instead, and OptionTwoConditionsMet allows it
 * only when enough influence is stored.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Attributes;
using RALVALOR.Core.Models.Acts;
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Util.Randomness;
using UnityEngine;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.CharacterTraitManipulation
{
    [System.Serializable]
    public class ImprovementManipulation : WeightedEventDefinition
    {
        [Header("Conditions")]
        [SerializeField] private int maximumAgreeableness = 1;
        /// <summary>
        /// With the default of 3, the event needs at least four agents, because the check rejects a
        /// count equal to this value.
        /// </summary>
        [SerializeField] private int minimumAgents = 3;
        
        [Header("Effects")]
        [SerializeField] private int influenceCost = 10;
        [SerializeField] private int agreeablenessValueTo = 2;
        
        public override EventId Id => EventId.ImprovementManipulation;
        public override IEnumerable<EventOption> AvailableOptions { get; } = new[] 
            { EventOption.One, EventOption.Two };
        public override EventType Type => EventType.Regular;
        public override EventChainId EventChainId => EventChainId.CharacterTraitManipulation;
        
        public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context, IEventChainContext eventChainContext)
        {
            // && binds tighter than ||, so the two shown-event checks block the event only when
            // both are true; each of the other three clauses blocks it on its own.
            if (environment.CurrentAct < ActId.Three 
                || environment.EventWasShown(EventId.ImprovementGroupJoins)
                && environment.EventWasShown(EventId.ProtectionImprovementChoice)
                || environment.Agents.Any(agent => agent.BasicTraits.Agreeableness.Value > maximumAgreeableness) 
                || environment.Agents.Count() <= minimumAgents)
            {
                return false;
            }
            // Every agent has already passed the agreeableness cap, so the pick is made from all
            // agents, and the count check ensures there are more than the minimum to choose from.
            context.Agent = environment.Agents.TakeRandomOne();
            return true;
        }
        
        public override void OptionOneSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            // This sets the trait rather than adding to it: the default 2 is above the cap of 1,
            // so once the value takes effect this agent blocks the conditions.
            effects.SetAgentTrait(context.Agent, BasicTraitType.Agreeableness, agreeablenessValueTo);
        }
        
        public override void OptionTwoSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            effects.RemoveAmountFromStorage(ResourceType.Influence, influenceCost);
        }
        
        public override bool OptionTwoConditionsMet(IMessageEnvironment environment, IMessageContext context, IEventChainContext eventChainContext)
        {
            // With the default cost of 10, exactly 10 stored influence allows option two, and 9
            // does not.
            return environment.GetAmountInStorage(ResourceType.Influence) >= influenceCost;
        }
    }
}

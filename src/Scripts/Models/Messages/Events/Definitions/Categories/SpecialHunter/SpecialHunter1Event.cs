/*
 * Defines a single-option event that makes one hunter's-hall worker a special hunter after a tick
 * threshold. ConditionsFulfilled picks a random worker whose neuroticism and agreeableness are
 * both below -1 and who lacks the perk, and stores that worker in the context. OptionOneSelect
 * then grants the perk to that stored agent.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.BehaviourTree;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.Perks.Definitions;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Util.Randomness;
using UnityEngine;
using UnityEngine.Localization;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.SpecialHunter
{
    [System.Serializable]
    public class SpecialHunter1Event : WeightedEventDefinition
    {
        public override EventId Id => EventId.SpecialHunter1;
        public override EventType Type => EventType.Regular;

        [Header("Conditions")]
        [SerializeField]
        private int timeInTicks = 3360;

        public override EventChainId EventChainId => EventChainId.SpecialHunter1;
        
        public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context, IEventChainContext eventChainContext)
        {
            if (environment.TimeInTicks > this.timeInTicks)
            {
                // Both traits must be strictly below -1, so a value of exactly -1 fails.
                var agent = environment.Agents
                    .Where(a => a.BasicTraits.Neuroticism.Value < -1 && a.BasicTraits.Agreeableness.Value < -1 &&
                                a.IsAssignedTo(BuildingType.HuntersHall))
                    .Where(a => !environment.AgentHasPerk(a.Id, PerkType.SpecialHunter))
                    .TakeRandomOne();
                if (agent != null)
                {
                    context.Agent = agent;
                    return true;
                }

                return false; 
            }

            return false;
        }

        public override void OptionOneSelect(
            IMessageEnvironment environment,
            IMessageContext context,
            IEventEffects effects,
            IEventChainContext eventChainContext)
        {
            // Relies on context.Agent having been set by ConditionsFulfilled before this option
            // runs.
            effects.AddPerk(PerkType.SpecialHunter, context.Agent);
        }
        public override IEnumerable<EventOption> AvailableOptions { get; } = new[] { EventOption.One };
    }
}

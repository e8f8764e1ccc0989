/*
 * Defines a regular weighted event about a hunter. It picks a random agent assigned to the Hunters
 * Hall and becomes eligible once enough ticks have passed and enough hunters exist. Both options
 * remove that hunter and differ only in the perk they grant.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.Perks.Definitions;
using RALVALOR.Core.Util.Randomness;
using UnityEngine;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.RareEvents
{
    [System.Serializable]
    public class ToHuntOrBeHunted : WeightedEventDefinition
    {
        public override EventId Id => EventId.ToHuntOrBeHunted;
        public override EventType Type => EventType.Regular;
        public override EventChainId EventChainId => EventChainId.ToHuntOrBeHunted;
        public override IEnumerable<EventOption> AvailableOptions { get; } = new[]
        {
            EventOption.One,
            EventOption.Two,
        };

        [Header("Conditions")]

        [SerializeField]
        private int minimumHunters = 3;

        [SerializeField]
        private int minimumTicks = 1440;

        public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context,
            IEventChainContext eventChainContext)
        {
            // The hunter is drawn before the checks, so a draw happens even when the event is then
            // rejected. It is stored only when the checks pass.
            var agent = environment.Agents
                .Where(agent1 => agent1.IsAssignedTo(BuildingType.HuntersHall)).TakeRandomOne();

            // This rejects when too few ticks have passed or too few agents are assigned to the
            // Hunters Hall. With the defaults, three hunters at tick 1440 qualify and two do not.
            if (environment.TimeInTicks < minimumTicks ||
                environment.Agents.Count(agent1 => agent1.IsAssignedTo(BuildingType.HuntersHall)) < minimumHunters)
            {
                return false;
            }

            // The drawn hunter is carried in the message context to whichever option is chosen.
            context.Agent = agent;
            return true;
        }

        public override void OptionOneSelect(IMessageEnvironment environment,
            IMessageContext context,
            IEventEffects effects,
            IEventChainContext eventChainContext)
        {
            // This removes the hunter stored by ConditionsFulfilled. The perk here is scoped to
            // the Hunters Hall building type.
            effects.LetAgentDisappear(context.Agent, DisappearingReason.Default);
            effects.AddPerk(PerkType.GloryOfTheHunt, BuildingType.HuntersHall);
        }

        public override void OptionTwoSelect(IMessageEnvironment environment,
            IMessageContext context,
            IEventEffects effects,
            IEventChainContext eventChainContext)
        {
            // This option also loses the hunter but grants an unscoped perk instead.
            effects.LetAgentDisappear(context.Agent, DisappearingReason.Default);
            effects.AddPerk(PerkType.FightAndFlight);
        }
    }
}

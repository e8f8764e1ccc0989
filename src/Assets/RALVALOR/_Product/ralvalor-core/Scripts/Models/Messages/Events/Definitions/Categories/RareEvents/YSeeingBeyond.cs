/*
 * Defines a three-part event chain. The weighted rare event needs a spirit lodge agent, an active
 * yellow faith, enough yellow medicine in the center storage, enough agents and enough ticks.
 * Choosing its option one pays the medicine and hands both follow-ups with their chances to
 * ScheduleEventsWithChance. The bad follow-up gives a perk to randomly drawn agents outside the
 * spirit lodge, and the good one grants an unscoped perk. All three share one chain id.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Factions;
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Util.Randomness;
using UnityEngine;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.RareEvents
{
    [System.Serializable]
    public class YSeeingBeyond : WeightedEventDefinition
    {
        public override EventId Id => EventId.YSeeingBeyond;
        public override EventType Type => EventType.Regular;
        public override EventChainId EventChainId => EventChainId.YSeeingBeyond;
        public override IEnumerable<EventOption> AvailableOptions { get; } = new[]
        {
            EventOption.One,
            EventOption.Two,
        };

        [Header("Conditions")]

        [SerializeField]
        private int minimumTicks = 1440;

        [SerializeField]
        private int minYellowMedicine = 40;

        [SerializeField]
        private int minimumAgents = 12;

        /// <summary>
        /// These chance values are passed with the follow-up ids to ScheduleEventsWithChance. How
        /// the two chances combine is decided there.
        /// </summary>
        [Header("Options")]

        [SerializeField]
        private float goodChance = .5f;

        [SerializeField]
        private float badChance = .5f;

        public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context, IEventChainContext eventChainContext)
        {
            // The draw comes before the checks, and a null result means no agent is assigned to
            // the spirit lodge.
            var spiritLodgeAgent =
                environment.Agents.Where(agent => agent.IsAssignedTo(BuildingType.SpiritLodge))
                    .TakeRandomOne();

            // Any one failed check rejects the event. With the defaults, the event needs 12
            // agents, tick 1440, 40 yellow medicine in the center, an active yellow faith and at
            // least one spirit lodge agent. The agent count here uses NumberOfAgents rather than
            // counting Agents.
            if (environment.TimeInTicks < minimumTicks ||
                environment.NumberOfAgents < minimumAgents ||
                spiritLodgeAgent == null ||
                !environment.IsFactionActive(FactionType.YellowFaith) ||
                environment.GetAmountInStorage(ResourceType.YellowMedicine, QuadrantId.Center) < minYellowMedicine)
            {
                return false;
            }

            // The lodge agent is stored in the context, though the options shown do not read it.
            context.Agent = spiritLodgeAgent;
            return true;
        }

        public override void OptionOneSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects,
            IEventChainContext eventChainContext)
        {
            // The threshold is the price, so exactly minYellowMedicine is removed, matching what
            // the check required.
            effects.RemoveAmountFromStorage(ResourceType.YellowMedicine, minYellowMedicine);
            // Both follow-up ids are passed with their configured chances. The final argument 0 is
            // passed as given.
            effects.ScheduleEventsWithChance(new Dictionary<EventId, float>
            {
                { EventId.YSeeingBeyondBad, badChance },
                { EventId.YSeeingBeyondGood, goodChance },
            }, 0);
        }

        /// <summary>
        /// Declining keeps the medicine and schedules nothing.
        /// </summary>
        public override void OptionTwoSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects,
            IEventChainContext eventChainContext)
        {
        }
    }

    /// <summary>
    /// This is a follow-up in the YSeeingBeyond chain. It derives from EventDefinition rather than
    /// WeightedEventDefinition, is marked with IScheduledEventDefinition, and offers one option.
    /// </summary>
    [System.Serializable]
    public class YSeeingBeyondBad : EventDefinition, IScheduledEventDefinition
    {
        public override EventId Id => EventId.YSeeingBeyondBad;
        public override EventType Type => EventType.Regular;
        public override EventChainId EventChainId => EventChainId.YSeeingBeyond;
        public override IEnumerable<EventOption> AvailableOptions { get; } = new[]
        {
            EventOption.One,
        };

        [Header("Options")]

        [SerializeField]
        private int channelingAgentsAmount = 10;

        public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context,
            IEventChainContext eventChainContext)
        {
            // This always accepts, but first draws random agents into context.Agents, asking for
            // channelingAgentsAmount of them. Only agents not at the spirit lodge are drawn, so
            // the lodge agent from the first event is never among them. Drawing here lets the
            // option apply the perk to that same set.
            context.Agents = environment.Agents
                .Where(agent => !agent.IsAssignedTo(BuildingType.SpiritLodge))
                .TakeRandom(channelingAgentsAmount);
            return true;
        }

        public override void OptionOneSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects,
            IEventChainContext eventChainContext)
        {
            // ToArray fixes the agents drawn in ConditionsFulfilled into an array for AddPerk.
            var affectedAgents = context.Agents.ToArray();

            effects.AddPerk(Perks.Definitions.PerkType.YShatteredMind, affectedAgents);
        }
    }

    /// <summary>
    /// This is the good follow-up in the same chain. It overrides no ConditionsFulfilled here, so
    /// its eligibility comes from EventDefinition.
    /// </summary>
    [System.Serializable]
    public class YSeeingBeyondGood : EventDefinition, IScheduledEventDefinition
    {
        public override EventId Id => EventId.YSeeingBeyondGood;
        public override EventType Type => EventType.Regular;
        public override EventChainId EventChainId => EventChainId.YSeeingBeyond;
        public override IEnumerable<EventOption> AvailableOptions { get; } = new[]
        {
            EventOption.One,
        };

        public override void OptionOneSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects,
            IEventChainContext eventChainContext)
        {
            // The perk is unscoped, unlike the bad branch, which targets specific agents.
            effects.AddPerk(Perks.Definitions.PerkType.ShepherdsVision);
        }
    }
}

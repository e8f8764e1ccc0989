/*
 * Defines a triggered event tied to the hunters hall. TriggeredBy registers interest in agents
 * assigned to the hunters hall disappearing, and ConditionsFulfilled then requires enough hunters
 * whose average fear is above a threshold. Option one adds high discontent and high fear perks for
 * the hunters hall. Option two costs influence and is allowed only when the Center storage holds
 * enough.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.Perks.Definitions;
using UnityEngine;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.HuntersHall
{
    [System.Serializable]
    public class HunterHall1Event : TriggeredEventDefinition
    {
        public override EventId Id => EventId.HuntersHall1;
        public override EventChainId EventChainId => EventChainId.HunterHall1;

        [Header("Conditions")]
        [SerializeField]
        private int numberOfHunters = 2;
        [SerializeField]
        private int averageHunterFear = 50;
        
        [Header("Option Two")]
        [SerializeField] private int influenceToLose = 50;

        public override IEnumerable<EventOption> AvailableOptions { get; } = new [] {EventOption.One, EventOption.Two};
        public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context, IEventChainContext eventChainContext)
        {
            var hunters = environment.Agents.Where(agent => agent.IsAssignedTo(BuildingType.HuntersHall)).ToArray();
            // Enumerable.Average throws on an empty sequence, so the no-hunters case returns
            // before Average is called.
            if (hunters.Length == 0)
            {
                return false;
            }

            float averageFear = hunters.Average(hunter => hunter.Fear.Value);

            // The comparison is strictly greater: two hunters at fear 40 and 70 average 55, which
            // passes the default of 50 and meets the count of 2, while an average of exactly 50
            // fails.
            return hunters.Length >= numberOfHunters && averageFear > averageHunterFear;
        }

        public override void TriggeredBy(IMessageTriggers triggers, IMessageContext context)
        {
            // The second callback argument is ignored; only whether the disappearing agent is
            // assigned to the hunters hall decides the trigger.
            triggers.OnAgentDisappears((agent, _) => agent.IsAssignedTo(BuildingType.HuntersHall));
        }

        public override void OptionOneSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            effects.AddPerk(PerkType.HighDiscontent, BuildingType.HuntersHall);
            effects.AddPerk(PerkType.HighFear, BuildingType.HuntersHall);
        }

        public override void OptionTwoSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            effects.RemoveAmountFromStorage(ResourceType.Influence, influenceToLose);
        }

        public override bool OptionTwoConditionsMet(IMessageEnvironment environment, IMessageContext context, IEventChainContext eventChainContext)
        {
            // Uses the same influenceToLose value as option two's cost and reads only the Center
            // quadrant, so exactly 50 influence passes with the default.
            return environment.GetAmountInStorage(ResourceType.Influence, QuadrantId.Center) >= influenceToLose;
        }
    }
}

/*
 * Defines the first MessyTent event, offered while the TentMessyTents perk is inactive and the
 * colony has more tents and agents than its thresholds. The player either accepts the perk or pays
 * a fixed influence cost, and OptionTwoConditionsMet blocks that payment when storage cannot cover
 * it. Once the perk is active, MessyTent2Event takes over, since its conditions require the perk
 * that this event forbids.
 */
using System.Collections.Generic;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.Perks.Definitions;
using RALVALOR.Core.Models.ResourceStorages;
using UnityEngine;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.MessyTent
{
    [System.Serializable]
    public class MessyTent1Event : WeightedEventDefinition
    {
        [Header("Conditions")]
        [SerializeField] private int tents = 3;
        [SerializeField] private int numberOfAgents = 20;

        [Header("Option Two")]
        [SerializeField] private int influenceToPay = 20;

        public override EventId Id => EventId.MessyTent1;

        public override EventType Type => EventType.Regular;
        public override EventChainId EventChainId => EventChainId.MessyTent;

        public override IEnumerable<EventOption> AvailableOptions { get; } = new[]
        {
            EventOption.One,
            EventOption.Two,
        };

        public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context,
            IEventChainContext eventChainContext)
        {
            // Both comparisons are strict, so with the defaults at least 4 tents and 21 agents are
            // needed.
            return
                environment.GetNumberOfBuildings(BuildingType.Tent) > tents &&
                environment.NumberOfAgents > numberOfAgents &&
                !environment.PerkIsActive(PerkType.TentMessyTents);
        }

        public override void OptionOneSelect(IMessageEnvironment environment, IMessageContext context,
            IEventEffects effects, IEventChainContext eventChainContext)
        {
            effects.AddPerk(PerkType.TentMessyTents);
        }

        public override void OptionTwoSelect(IMessageEnvironment environment, IMessageContext context,
            IEventEffects effects, IEventChainContext eventChainContext)
        {
            effects.RemoveAmountFromStorage(ResourceType.Influence, influenceToPay);
        }

        /// <summary>
        /// Checks against the same influenceToPay that OptionTwoSelect removes; for example, 20
        /// stored influence is enough for the default cost of 20.
        /// </summary>
        public override bool OptionTwoConditionsMet(IMessageEnvironment environment, IMessageContext context,
            IEventChainContext eventChainContext)
        {
            return environment.GetAmountInStorage(ResourceType.Influence) >= influenceToPay;
        }
    }
}

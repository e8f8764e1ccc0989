/*
 * Defines a three-option locust event about agents falling ill. ConditionsFulfilled only checks
 * the locust perk, minimumAgents and the locust stage, and stores no agents. Options one and two
 * draw their own amountOfAgents random agents when selected: option one marks them bedbound, and
 * option two spends green medicine and gives them a faster-recovery perk. Option two is offered
 * only when enough medicine is stored. LocustLarvae checks whether this event was shown with
 * option three within its tick window.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Disasters;
using RALVALOR.Core.Models.Messages;
using RALVALOR.Core.Models.Messages.Events;
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.Messages.Events.Definitions;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Models.Perks.Definitions;
using RALVALOR.Core.Util.Randomness;
using UnityEngine;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.LocustEvents
{
    [System.Serializable]
    public class LocustInfection : WeightedEventDefinition
    {
        public override EventId Id => EventId.LocustInfection;
        public override EventType Type => EventType.Regular;
        public override EventChainId EventChainId => EventChainId.LocustInfection;

        [SerializeField, Header("Conditions")]
        private int minimumAgents = 5;
        [SerializeField] private int minimumDisasterStage = 2;

        [SerializeField, Header("Infected Agents")]
        private int amountOfAgents = 3;

        [SerializeField, Header("Medicine Cost")]
        private int medicineCost = 10;
        
        public override IEnumerable<EventOption> AvailableOptions { get; } = new[]
        {
            EventOption.One,
            EventOption.Two,
            EventOption.Three
        };

        public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context, IEventChainContext eventChainContext)
        {
            if (!environment.PerkIsActive(PerkType.LocustDisaster) 
                || environment.Agents.Count() < minimumAgents 
                || environment.GetCurrentDisasterStageFor(DisasterType.Locust) < minimumDisasterStage)
            {
                return false;
            }

            return true;
        }

        public override void OptionOneSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            // Agents are drawn here rather than in ConditionsFulfilled, so the affected group is
            // decided only when the option is chosen.
            var infectedAgentsBedbound = environment.Agents.TakeRandom(amountOfAgents).ToArray();
            effects.AddPerk(PerkType.Bedbound, infectedAgentsBedbound);
        }

        public override void OptionTwoSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            // Medicine is removed first and the agents are drawn afterwards; neither step depends
            // on the other.
            effects.RemoveAmountFromStorage(ResourceType.GreenMedicine, medicineCost);
            
            var infectedAgentsFastRecovery = environment.Agents.TakeRandom(amountOfAgents).ToArray();
            effects.AddPerk(PerkType.FasterRecovery, infectedAgentsFastRecovery);
        }
        
        public override bool OptionTwoConditionsMet(IMessageEnvironment environment, IMessageContext context, IEventChainContext eventChainContext)
        {
            // The comparison is inclusive: with medicineCost 10, exactly 10 green medicine enables
            // option two.
            return environment.GetAmountInStorage(ResourceType.GreenMedicine) >= medicineCost;
        }

        public override void OptionThreeSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            
        }
    }
}

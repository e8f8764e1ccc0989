/*
 * Defines a scheduled LurkingHunger follow-up that fires when the center quadrant holds at least
 * minimumFood food. Its only option trades that food for Yellow spiritual progress. It is the
 * counterpart of NotEnoughFood, whose food check is the exact complement, so for a given stored
 * amount only one of the two food checks passes.
 */
using System.Collections.Generic;
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Models.SpiritualUpgrades;
using UnityEngine;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.LowConditionEvents
{
    [System.Serializable]
    public class EnoughFood : EventDefinition, IScheduledEventDefinition
    {
        [Header("Conditions")]
        [SerializeField] private int minimumAgents = 2;
        /// <summary>
        /// With the default 75, a center store of 75 passes this check, while 74 goes to
        /// NotEnoughFood instead.
        /// </summary>
        [SerializeField] private int minimumFood = 75;

        [Header("Options")]
        [SerializeField] private int yellowSpiritualProgress = 100;
        
        public override EventId Id => EventId.EnoughFood;
        public override EventType Type => EventType.Regular;
        public override EventChainId EventChainId => EventChainId.LurkingHunger;


        public override IEnumerable<EventOption> AvailableOptions { get; } = new[]
        {
            EventOption.One,
        };
        
        public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context,
            IEventChainContext eventChainContext)
        {
            return environment.NumberOfAgents >= minimumAgents && 
                   environment.GetAmountInStorage(ResourceType.Food, QuadrantId.Center) >= minimumFood;
        }
        
        public override void OptionOneSelect(IMessageEnvironment environment, IMessageContext context,
            IEventEffects effects, IEventChainContext eventChainContext)
        {
            // Takes the same minimumFood amount that the condition required, so the default trade
            // is 75 food for 100 Yellow progress.
            effects.RemoveAmountFromStorage(ResourceType.Food, minimumFood);
            effects.IncrementSpiritualUpgradeProgress(SpiritualUpgradeTreeType.Yellow, yellowSpiritualProgress);
        }
    }
}

/*
 * Defines the scheduled LurkingHunger follow-up for a short food supply. When the center quadrant
 * holds less than minimumFood food, its single option destroys destroyedBuildings random buildings
 * drawn from a fixed set of six building types. Its food check is the strict complement of
 * EnoughFood's, so 74 food leads here and 75 leads to EnoughFood.
 */
using System.Collections.Generic;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.ResourceStorages;
using UnityEngine;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.LowConditionEvents
{
    [System.Serializable]
    public class NotEnoughFood : EventDefinition, IScheduledEventDefinition
    {
        [Header("Conditions")]
        [SerializeField] private int minimumAgents = 2;
        [SerializeField] private int minimumFood = 75;
        
        [Header("Options")]
        [SerializeField] private int destroyedBuildings = 5;

        public override EventId Id => EventId.NotEnoughFood;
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
                   environment.GetAmountInStorage(ResourceType.Food, QuadrantId.Center) < minimumFood;
        }

        public override void OptionOneSelect(IMessageEnvironment environment, IMessageContext context,
            IEventEffects effects, IEventChainContext eventChainContext)
        {
            // Only these types are candidates for destruction; buildings of any other type are
            // untouched by this option.
            var buildingsToDestroy = new[]
            {
                BuildingType.TheFire,
                BuildingType.OutpostFire,
                BuildingType.TradePost,
                BuildingType.Stockpile,
                BuildingType.Granary,
                BuildingType.ExplorerPlatform
            };

            var numberOfBuildings = destroyedBuildings;

            // Passes the count and the type list to DestroyRandomBuildings, which makes the random
            // choice among them.
            effects.DestroyRandomBuildings(numberOfBuildings, buildingsToDestroy);
        }
    }
}

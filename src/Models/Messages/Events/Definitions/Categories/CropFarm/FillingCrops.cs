/*
 * Defines a regular two-option event that needs enough crop fields and at least one agent assigned
 * to the crop farm, and it stores one of those farm agents in the message context. Option one adds
 * a fixed amount of food to storage; option two adds the matching perk instead.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.Perks.Definitions;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Util.Randomness;
using UnityEngine;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.CropFarm
{
    [System.Serializable]
    public class FillingCrops :  WeightedEventDefinition
    {
        /// <summary>
        /// The check passes with exactly this many fields: with the default 5, four fields reject
        /// the event and five allow it.
        /// </summary>
        [SerializeField] private int requiredCropFields = 5;
        [SerializeField] private int optionOneFood = 50;
        
        public override EventId Id => EventId.FillingCrops;
        public override EventType Type => EventType.Regular;
        public override EventChainId EventChainId => EventChainId.FillingCrops;
        public override IEnumerable<EventOption> AvailableOptions { get; } = new[] 
            { EventOption.One, EventOption.Two };
        
        public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context, IEventChainContext eventChainContext)
        {
            if (environment.GetNumberOfBuildings(BuildingType.CropField) < requiredCropFields)
            {
                return false;
            }
            
            // This check runs before the pick, so the filtered sequence given to TakeRandomOne
            // below always holds at least one agent.
            if (!environment.Agents.Any(agent => agent.IsAssignedTo(BuildingType.CropFarm)))
            {
                return false;
            }
            
            // The pick is limited to farm agents, unlike the trait events, which pick from all
            // agents.
            context.Agent = environment.Agents.Where(agent => agent.IsAssignedTo(BuildingType.CropFarm)).TakeRandomOne();
            return true;
        }
        
        public override void OptionOneSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            effects.AddAmountToStorage(ResourceType.Food, optionOneFood);
        }
        
        public override void OptionTwoSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            // Option two adds a perk, while option one gives a one-time amount of food.
            effects.AddPerk(PerkType.FillingCrops);
        }
    }
}

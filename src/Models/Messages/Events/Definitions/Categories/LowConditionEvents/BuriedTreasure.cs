/*
 * Defines a weighted event in the BuriedTreasure chain that, once a stone pit is staffed, offers
 * three perks. The first is a gem for the stone pit worker; the other two are added without a
 * target. ConditionsFulfilled picks a random agent assigned to a stone pit and stores that agent
 * in the message context for OptionOneSelect.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.Perks.Definitions;
using RALVALOR.Core.Util.Randomness;
using UnityEngine;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.LowConditionEvents
{
    [System.Serializable]
    public class BuriedTreasure : WeightedEventDefinition
    {
        [Header("Conditions")]
        [SerializeField] private int minimumTicks = 2400;
        [SerializeField] private int minimumAgents = 2;
        
        public override EventId Id => EventId.BuriedTreasure;
        public override EventType Type => EventType.Regular;
        
        public override EventChainId EventChainId => EventChainId.BuriedTreasure;

        public override IEnumerable<EventOption> AvailableOptions { get; } = new[]
        {
            EventOption.One,
            EventOption.Two,
            EventOption.Three
        };

        public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context,
            IEventChainContext eventChainContext)
        {
            // The random pick happens before the other checks and on every evaluation, so repeated
            // checks may choose different agents; only the pick from the passing check reaches the
            // context.
            var agentNearStonePit = environment.Agents
                .Where(agent => agent.IsAssignedTo(BuildingType.StonePit))
                .TakeRandomOne();
            
            // A null pick, meaning no assigned agent was chosen, rejects the event even when a
            // stone pit exists.
            if (environment.TimeInTicks < minimumTicks || environment.NumberOfAgents < minimumAgents ||
                environment.GetNumberOfBuildings(BuildingType.StonePit) < 1 || agentNearStonePit == null)
            {
                return false;
            }

            context.Agent = agentNearStonePit;
            return true;
        }
        
        public override void OptionOneSelect(IMessageEnvironment environment, IMessageContext context,
            IEventEffects effects, IEventChainContext eventChainContext)
        {
            // Gives the gem only to the stone pit agent chosen in ConditionsFulfilled.
            effects.AddPerk(PerkType.BeautifulGem, new[] {context.Agent});
        }
        
        public override void OptionTwoSelect(IMessageEnvironment environment, IMessageContext context,
            IEventEffects effects, IEventChainContext eventChainContext)
        {
            effects.AddPerk(PerkType.SpiritStone);
        }
        
        public override void OptionThreeSelect(IMessageEnvironment environment, IMessageContext context,
            IEventEffects effects, IEventChainContext eventChainContext)
        {
            effects.AddPerk(PerkType.CosmicShard);
        }
    }
}

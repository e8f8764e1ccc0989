/*
 * Defines the single-option riot event. It grants RiotingPerk, destroys a rounded-up share of the
 * buildings outside a protected set of types, and lowers stability by one.
 */
using System.Collections.Generic;
using UnityEngine;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.Perks.Definitions;
using UnityEngine.Localization;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.RiotEvents
{
    [System.Serializable]
    public class RiotEvent : WeightedEventDefinition
    {
        public override EventId Id => EventId.RiotEvent;
        public override EventType Type => EventType.Riot;
        
        [SerializeField] private float buildingsDestroyedPercentage = 0.1f;

        public override EventChainId EventChainId => Chains.EventChainId.RiotEvent;

        public override void OptionOneSelect(
            IMessageEnvironment environment,
            IMessageContext context,
            IEventEffects effects,
            IEventChainContext eventChainContext)
        {
            effects.AddPerk(PerkType.RiotingPerk);
            // The same list is passed to both the count and the destroy call, so the percentage
            // and the destroyed buildings refer to the same pool.
            var avoidedBuildings = new[] { BuildingType.TheFire, BuildingType.OutpostFire,
                BuildingType.TradePost, BuildingType.Stockpile, BuildingType.Granary, BuildingType.ExplorerPlatform };
            // For example, 15 eligible buildings times 0.1 is 1.5, which rounds up to 2; with zero
            // eligible buildings the result is 0.
            var amountOfDestroyedBuildings = Mathf.CeilToInt(environment.GetNumberOfBuildingsExcept(avoidedBuildings) * this.buildingsDestroyedPercentage);
            effects.DestroyRandomBuildings(amountOfDestroyedBuildings, avoidedBuildings);
            effects.DecreaseStability(1);
        }
        
        public override IEnumerable<EventOption> AvailableOptions { get; } = new[] { EventOption.One };
    }
}

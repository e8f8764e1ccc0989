/*
 * Defines a three-option locust event. It can fire only while the locust disaster perk is active,
 * at least minimumAgents agents exist and the locust disaster has reached minimumDisasterStage.
 * ConditionsFulfilled checks these conditions and, when they pass, stores one random agent in the
 * message context. Options one and two each add a colony-wide perk. Option three spends influence
 * and is offered only when OptionThreeConditionsMet passes. Through IHasDisasterEndCallback,
 * OnDisasterEnd removes both option perks once the locust disaster ends.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Agents;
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
    public class LocustAttackGranary : WeightedEventDefinition, IHasDisasterEndCallback
    {
        public override EventId Id => EventId.LocustAttackGranary;
        public override EventType Type => EventType.Regular;
        public override EventChainId EventChainId => EventChainId.LocustAttackGranary;

        /// <summary>
        /// Serialized tuning values that Unity can set from the inspector; the initializers are
        /// only the defaults.
        /// </summary>
        [SerializeField, Header("Conditions")]
        private int minimumAgents = 5;
        [SerializeField] private int minimumDisasterStage = 2;

        [SerializeField, Header("Options")]
        private int influenceCost = 20;
        
        public override IEnumerable<EventOption> AvailableOptions { get; } = new []
        {
            EventOption.One,
            EventOption.Two,
            EventOption.Three
        };

        public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context, IEventChainContext eventChainContext)
        {
            // The checks are joined with OR, so any single unmet condition rejects the event. With
            // the defaults, 4 agents or locust stage 1 is enough to fail.
            if (!environment.PerkIsActive(PerkType.LocustDisaster) 
                || environment.Agents.Count() < minimumAgents 
                || environment.GetCurrentDisasterStageFor(DisasterType.Locust) < minimumDisasterStage)
            {
                return false;
            }
            
            // The agent is picked only after every check passes, so a rejected evaluation leaves
            // context.Agent unchanged.
            context.Agent = environment.Agents.TakeRandomOne();

            return true;
        }

        public override void OptionOneSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            effects.AddPerk(PerkType.DrivenByFear);
        }

        public override void OptionTwoSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            effects.AddPerk(PerkType.FearsIgnored);
        }

        public override void OptionThreeSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            effects.RemoveAmountFromStorage(ResourceType.Influence, influenceCost);
        }

        public override bool OptionThreeConditionsMet(IMessageEnvironment environment, IMessageContext context, IEventChainContext eventChainContext)
        {
            // The comparison is inclusive: with influenceCost 20, a stock of exactly 20 enables
            // option three and 19 does not.
            return environment.GetAmountInStorage(ResourceType.Influence) >= influenceCost;
        }

        /// <summary>
        /// Ties the OnDisasterEnd callback to the locust disaster.
        /// </summary>
        public DisasterType DisasterType => DisasterType.Locust;

        public void OnDisasterEnd(IEventEffects effects)
        {
            // Both option perks are removed whichever option was picked, so neither perk lasts
            // past the end of the disaster.
            effects.RemoveAllPerks(PerkType.DrivenByFear);
            effects.RemoveAllPerks(PerkType.FearsIgnored);
        }
    }
}

/*
 * Defines a two-option locust event whose choices each add a lasting perk, and whose disaster-end
 * callback takes both perks away again. ConditionsFulfilled needs only the LocustDisaster perk and
 * at least minimumAgents agents. It sets no agent or quadrant, since neither option targets one.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Disasters;
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.Perks.Definitions;
using UnityEngine;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.LocustEvents
{
    [System.Serializable]
    public class CrawlingLocust : WeightedEventDefinition, IHasDisasterEndCallback
    {
        [Header("Conditions")]
        [SerializeField] private int minimumAgents = 3;

        public override EventId Id => EventId.CrawlingLocust;
        public override EventType Type => EventType.Regular;
        public override EventChainId EventChainId => EventChainId.CrawlingLocust;
        /// <summary>
        /// Reports Locust as the disaster that this IHasDisasterEndCallback implementation belongs
        /// to.
        /// </summary>
        public DisasterType DisasterType => DisasterType.Locust;

        public override IEnumerable<EventOption> AvailableOptions { get; } = new[]
        {
            EventOption.One,
            EventOption.Two,
        };

        public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context,
            IEventChainContext eventChainContext)
        {
            return environment.PerkIsActive(PerkType.LocustDisaster) && 
                   environment.Agents.Count() >= minimumAgents;
        }

        public override void OptionOneSelect(IMessageEnvironment environment, IMessageContext context,
            IEventEffects effects, IEventChainContext eventChainContext)
        {
            effects.AddPerk(PerkType.CleaningDuties);
        }

        public override void OptionTwoSelect(IMessageEnvironment environment, IMessageContext context,
            IEventEffects effects, IEventChainContext eventChainContext)
        {
            effects.AddPerk(PerkType.SwarmedByFilth);
        }

        /// <summary>
        /// Removes both perk types whichever option was picked, so neither choice outlives the
        /// disaster.
        /// </summary>
        public void OnDisasterEnd(IEventEffects effects)
        {
            effects.RemoveAllPerks(PerkType.CleaningDuties);
            effects.RemoveAllPerks(PerkType.SwarmedByFilth);
        }
    }
}

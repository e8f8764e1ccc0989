/*
 * Defines a two-choice rare event about a random explorer-platform worker, available only after
 * act two. ConditionsFulfilled picks the candidate first and then checks the act, and it sets the
 * context agent only when both checks hold. Option one grants AncientProspects, and option two
 * grants BlazingFurnace together with the CopperFurnace building type.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.Perks.Definitions;
using RALVALOR.Core.Util.Randomness;
using UnityEngine.Localization;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.RareEvents
{
    [System.Serializable]
    public class CopperFever : WeightedEventDefinition
    {
        public override EventId Id => EventId.CopperFever;
        public override EventType Type => EventType.Regular;

        public override IEnumerable<EventOption> AvailableOptions { get; } = new[] { EventOption.One, EventOption.Two };
        public override EventChainId EventChainId => EventChainId.CopperFever;

        public override bool ConditionsFulfilled(
            IMessageEnvironment environment,
            IMessageContext context,
            IEventChainContext eventChainContext)
        {
            // The random pick runs before the act check. The null test below treats a null result
            // as meaning no agent works at the explorer platform.
            var explorer = environment.Agents.Where(agent => agent.IsAssignedTo(BuildingType.ExplorerPlatform))
                .TakeRandomOne();
            // The act value is cast to its integer, so only acts numbered 3 or higher pass this
            // test.
            if ((int)environment.CurrentAct > 2 && explorer != null)
            {
                context.Agent = explorer;
                return true;
            }

            return false;
        }

        public override void OptionOneSelect(
            IMessageEnvironment environment,
            IMessageContext context,
            IEventEffects effects,
            IEventChainContext eventChainContext) =>
            effects.AddPerk(PerkType.AncientProspects);

        /// <summary>
        /// The building type goes through the named assignedBuilding argument rather than by
        /// position.
        /// </summary>
        public override void OptionTwoSelect(
            IMessageEnvironment environment,
            IMessageContext context,
            IEventEffects effects,
            IEventChainContext eventChainContext) => 
            effects.AddPerk(PerkType.BlazingFurnace, assignedBuilding: BuildingType.CopperFurnace);
    }
}

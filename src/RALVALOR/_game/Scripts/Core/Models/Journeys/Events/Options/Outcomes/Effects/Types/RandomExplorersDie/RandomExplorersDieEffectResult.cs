/*
 * Kills a fixed list of agents chosen beforehand, saves them as ids, and shows their names in red.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Localization;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Util;

namespace RALVALOR.Core.Models.Journeys.Events.Options.Outcomes.Effects.Types.RandomExplorersDie
{
    public class RandomExplorersDieEffectResult : JourneyEventEffectResult, IJourneyEventEffectResultTextOnly
    {
        private readonly IList<Agent> _agents;

        public RandomExplorersDieEffectResult(IList<Agent> agents)
        {
            _agents = agents;
        }

        public override void Apply()
        {
            // Journey.ExplorerDied runs once for each agent, in list order.
            _agents.ForEach(Journey.ExplorerDied);
        }

        public override IJourneyEventEffectResultDto ToDto()
        {
            return new RandomExplorersDieEffectResultDto(_agents.Select(agent => agent.Id));
        }

        /// <summary>
        /// Each agent gets its own entry of sprite and red name, separated from the next by a blank
        /// line.
        /// </summary>
        public string Text => string.Join(
            "\n\n",
            _agents.Select(agent => $"{Emoticon.AgentDied.ToSprite()}  {agent.Name.ToRed()}")
        );

        public override string Description => JourneyEventEffectResultExtensions.ToDescriptionLocaKey(this)
            .Format(new { names = _agents.Select(agent => agent.Name.ToRed()).ToArray() });
    }
}

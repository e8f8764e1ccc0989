/*
 * Represents an explorer joining the journey, with the agent either picked when Apply runs or
 * supplied when the result is rebuilt from a DTO.
 */
using RALVALOR.Core.Localization;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Util;

namespace RALVALOR.Core.Models.Journeys.Events.Options.Outcomes.Effects.Types.ExplorerJoins
{
    public class ExplorerJoinsEffectResult : JourneyEventEffectResult, IJourneyEventEffectResultTextOnly
    {
        /// <summary>
        /// Null until Apply runs or the agent constructor sets it; ToDto and Text both read it, so
        /// one of those two must happen first.
        /// </summary>
        private Agent _agent;

        public ExplorerJoinsEffectResult()
        {
        }
        
        public ExplorerJoinsEffectResult(Agent agent)
        {
            _agent = agent;
        }

        public override void Apply()
        {
            _agent = Journey.ExplorerJoins();
        }

        public override IJourneyEventEffectResultDto ToDto()
        {
            return new ExplorerJoinsResultDto(_agent.Id);
        }

        public string Text =>
            $"{Emoticon.AgentJoined.ToSprite()}  {_agent.Name.ToGreen()}";

        public override string Description =>
            JourneyEventEffectResultExtensions.ToDescriptionLocaKey(this).Localize();
    }
}

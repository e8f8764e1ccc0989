/*
 * Creates the single TribeDiscontent during Zenject initialization and hands it the agent
 * service's ActiveAgents list and the modifiers. Discontent is null until Initialize has run.
 */
using JetBrains.Annotations;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models.Agents;
using Zenject;

namespace RALVALOR.Core.Models.Tribe.Discontent
{
    public class TribeDiscontentService : ITribeDiscontentService, IInitializable
    {
        private readonly IAgentService _agentService;
        private readonly Modifiers _modifiers;
        [CanBeNull] private TribeDiscontent _tribeDiscontent;

        [Inject]
        public TribeDiscontentService(IAgentService agentService, Modifiers modifiers)
        {
            _agentService = agentService;
            _modifiers = modifiers;
        }

        public void Initialize()
        {
            _tribeDiscontent = new TribeDiscontent(
                _agentService.ActiveAgents,
                _modifiers
            );
        }

        /// <summary>
        /// Null before Initialize; callers that read it earlier get null.
        /// </summary>
        public ITribeDiscontent Discontent => _tribeDiscontent;
    }
}

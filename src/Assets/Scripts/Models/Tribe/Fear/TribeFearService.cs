/*
 * Builds the single TribeFear in Zenject's Initialize from the agent service's ActiveAgents list
 * and the modifiers. Fear returns null until then.
 */
using JetBrains.Annotations;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models.Agents;
using Zenject;

namespace RALVALOR.Core.Models.Tribe.Fear
{
    public class TribeFearService : IInitializable, ITribeFearService
    {
        private readonly IAgentService _agentService;
        private readonly Modifiers _modifiers;
        [CanBeNull] private TribeFear _tribeFear;

        [Inject]
        public TribeFearService(IAgentService agentService, Modifiers modifiers)
        {
            _agentService = agentService;
            _modifiers = modifiers;
        }

        public void Initialize()
        {
            _tribeFear = new TribeFear(
                _agentService.ActiveAgents,
                _modifiers
            );
        }

        public ITribeFear Fear => _tribeFear;
    }
}

/*
 * Moves automatically produced resources into resource accounts. Initialize subscribes, through
 * the project's Observe extension, to the auto-production stream of each active agent. For every
 * result the subscriber adds the produced amount of that resource type to the account of the
 * result's quadrant. Nothing is credited until Initialize has run.
 */
using System;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Agents.ResourceProduction;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Util.UniRx;
using UniRx;
using Zenject;

namespace RALVALOR.Core.Balancings.Agents.AutoResourceProduction
{
    public class AgentResourceAutoProductionService : IInitializable
    {
        private readonly IAgentService _agentService;
        private readonly IResourceAccountService _resourceAccountService;

        public AgentResourceAutoProductionService(IAgentService agentService, IResourceAccountService resourceAccountService)
        {
            _agentService = agentService;
            _resourceAccountService = resourceAccountService;
        }

        public void Initialize()
        {
            _agentService.ActiveAgents
                .Observe(agent => agent.ResourceAutoProduction.OnResourceAutoProducedAsObservable())
                .Subscribe(OnResourceAutoProduced)
                .AddToScene();
        }

        private void OnResourceAutoProduced(AgentResourceAutoProductionResult productionResult)
        {
            // The account is looked up again for each result, so results that carry different
            // quadrant ids land in different accounts.
            _resourceAccountService.GetAccount(productionResult.QuadrantId)
                .Add(productionResult.ResourceType, productionResult.Amount);
        }
    }
}

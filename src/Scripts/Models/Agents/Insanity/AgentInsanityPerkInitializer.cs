/*
 * Keeps the LowSpiritualInsane perk in step with the agents' insanity flag at startup. Initialize
 * first subscribes so that an agent observed through ActiveAgents gets the perk when it becomes
 * insane. It then takes the agents that hold the perk but are not flagged insane, removes their
 * perk and calls MakeInsane. MakeInsane raises OnMadeInsane, which the earlier subscription turns
 * into a fresh perk add for any agent it observes, so the order of these two steps matters.
 * AgentInsanityExtensions exposes OnMadeInsane as an observable of Unit.
 */
using System;
using System.Linq;
using RALVALOR.Core.Models.Perks.Definitions;
using RALVALOR.Core.Models.Perks.Services;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.UniRx;
using UniRx;
using Zenject;

namespace RALVALOR.Core.Models.Agents.Insanity
{
    public class AgentInsanityPerkInitializer : IInitializable
    {
        private readonly IPerkService _perkService;
        private readonly IAgentService _agentService;

        [Inject]
        public AgentInsanityPerkInitializer(IPerkService perkService, IAgentService agentService)
        {
            _perkService = perkService;
            _agentService = agentService;
        }

        public void Initialize()
        {
            _agentService.ActiveAgents
                .Observe(agent =>
                    agent.Insanity.OnMadeInsaneAsObservable().Select(_ => agent))
                .Subscribe(OnAgentBecomeInsane)
                .AddToScene();
            
            _perkService.FindAllAgentsWithPerk(PerkType.LowSpiritualInsane)
                .Where(agentId => _agentService.FindById(agentId).IsPresent)
                .Select(agentId => _agentService.FindById(agentId).Value)
                .Where(agent => !agent.Insanity.IsInsane)
                .ForEach(HandlePreviouslyInsaneAgentsBeforeChange);
        }

        private void OnAgentBecomeInsane(IIdentifiable agent)
        {
            _perkService.Add(PerkType.LowSpiritualInsane, agent.Id);
        }
        
        private void HandlePreviouslyInsaneAgentsBeforeChange(Agent agent)
        {
            _perkService.RemoveFromAgent(agent.Id, PerkType.LowSpiritualInsane);
            agent.Insanity.MakeInsane();            
        }
    }
    
    public static class AgentInsanityExtensions
    {
        public static IObservable<Unit> OnMadeInsaneAsObservable(this IAgentInsanity agentInsanity) 
            => Observable
                .FromEvent<MadeInsaneHandler, Unit>(
                    h => () => h.Invoke(Unit.Default),
                    h => agentInsanity.OnMadeInsane += h,
                    h => agentInsanity.OnMadeInsane -= h);
    }
}

/*
 * Applies the effects of monument sacrifices to perks and agent needs. Initialize subscribes to
 * monument creation and, for each created monument, to its sacrifice's victim-chosen and
 * victim-sacrificed notifications. Choosing a victim grants that victim a sacrifice perk;
 * completing the sacrifice grants all active agents a perk and raises their spiritual
 * dissatisfaction by a balancing amount.
 */
using System.Linq;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Perks.Definitions;
using RALVALOR.Core.Models.Perks.Services;
using RALVALOR.Core.Util.UniRx;
using UniRx;
using Zenject;

namespace RALVALOR.Core.Models.Monument.Sacrificing
{
    public class MonumentSacrificeEffectsInitializer : IInitializable
    {
        private readonly IPerkService _perkService;
        private readonly IMonumentService _monumentService;
        private readonly IAgentService _agentService;
        private readonly Balancing _balancing;

        private int SpiritualNeedIncreaseOnSacrifice => _balancing.Monument.SpiritualNeedIncreaseOnSacrifice;

        [Inject]
        public MonumentSacrificeEffectsInitializer(IPerkService perkService, IMonumentService monumentService, IAgentService agentService, Balancing balancing)
        {
            _perkService = perkService;
            _monumentService = monumentService;
            _agentService = agentService;
            _balancing = balancing;
        }

        public void Initialize()
        {
            _monumentService.OnMonumentCreatedAsObservable().Subscribe(unit =>
            {
                // Read when the creation notification arrives, so each newly created monument gets
                // its own pair of subscriptions, all tied in through AddToScene.
                var monument = _monumentService.Monument.Value;

                monument.Sacrifice.OnVictimChosenAsObservable().Subscribe(_ => OnVictimChosen()).AddToScene();
                monument.Sacrifice.OnVictimSacrificedAsObservable().Subscribe(_ => OnVictimSacrificed()).AddToScene();
            }).AddToScene();
        }

        private void OnVictimChosen()
        {
            // Read when the notification arrives, so the perk goes to whoever is the victim at
            // that moment.
            var sacrifice = _monumentService.Monument.Value.Sacrifice.Victim;

            _perkService.Add(PerkType.MonumentSacrifice, sacrifice.Id);
        }

        private void OnVictimSacrificed()
        {
            var agents = _agentService.ActiveAgents;
            
            // A single perk entry carries the ids of all active agents together.
            _perkService.Add(PerkType.MonumentAgentSacrificedPerk, agents.Select(agent => agent.Id).ToArray());
            
            foreach (var agent in agents)
            {
                // Every active agent is hit by the same monument balancing amount, whoever the
                // victim was.
                agent.Needs.Spiritual.Dissatisfy(SpiritualNeedIncreaseOnSacrifice);
            }
        }
    }
}

/*
 * Unlocks DarknessWillNotBreakUs when an eclipse ends without any tribe member having gone into
 * shock. Three subscriptions share one persisted flag: eclipse start resets it, a shock sets it,
 * and eclipse end reads it. Initialize must run once for them to exist.
 */
using System.Linq;
using RALVALOR.Core.Achievements.Unlocking.State;
using RALVALOR.Core.BehaviourTree;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Disasters;
using RALVALOR.Core.Util.UniRx;
using UniRx;
using Zenject;

namespace RALVALOR.Core.Achievements.Unlocking.Definitions.DarknessWillNotBreakUs
{
    public class DarknessWillNotBreakUsAchievementService : IReactiveUnlockAchievementService
    {
        private readonly IDisasterService _disasterService;
        private readonly IAgentService _agentService;
        private readonly StateFunc<DarknessWillNotBreakUsStateDto> _stateFunc;
        private readonly UnlockAchievementAction _unlockAction;

        [Inject]
        public DarknessWillNotBreakUsAchievementService(IDisasterService disasterService, IAgentService agentService, StateFunc<DarknessWillNotBreakUsStateDto> stateFunc, UnlockAchievementAction unlockAction)
        {
            _disasterService = disasterService;
            _agentService = agentService;
            _stateFunc = stateFunc;
            _unlockAction = unlockAction;
        }

        public void Initialize()
        {
            // At eclipse start the flag is overwritten with whether any active agent is already in
            // shock, so earlier shocks are forgotten unless one is still going on.
            _disasterService.OnDisasterTriggeredAsObservable()
                .Where(disaster => disaster.DisasterType == DisasterType.Eclipse)
                .Subscribe(_ => _stateFunc.Invoke().TribeMemberWentIntoShock = AnyTribeMemberInShock)
                .AddToScene();
            
            // Entering InShock at any time sets the flag, including between eclipses, where the
            // next eclipse start overwrites it.
            _agentService.AliveAgents
                .Observe(agent => agent.OnBehaviourTypeChangedAsObservable()
                    .Where(type => type == BehaviourType.InShock))
                .Subscribe(_ => _stateFunc.Invoke().TribeMemberWentIntoShock = true)
                .AddToScene();
            
            // Only eclipses count here, and the unlock needs the flag to still be false when the
            // eclipse ends.
            _disasterService.OnDisasterEndedAsObservable()
                .Where(disaster => disaster.DisasterType == DisasterType.Eclipse)
                .Where(_ => !_stateFunc.Invoke().TribeMemberWentIntoShock)
                .Subscribe(_ => _unlockAction.Invoke())
                .AddToScene();
        }

        private bool AnyTribeMemberInShock => _agentService.ActiveAgentsSnapshot.Any(agent => agent.CurrentBehaviour == BehaviourType.InShock);
    }
}

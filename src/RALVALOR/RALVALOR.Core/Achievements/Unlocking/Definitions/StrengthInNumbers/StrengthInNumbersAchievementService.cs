/*
 * Polls the alive-agent count on every tick and unlocks once it reaches the definition's
 * threshold.
 */
using Zenject;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Time;

namespace RALVALOR.Core.Achievements.Unlocking.Definitions.StrengthInNumbers
{
    public class StrengthInNumbersAchievementService : ITickableUnlockAchievementService
    {
        private readonly StrengthInNumbersAchievementDefinition _definition;
        private readonly IAgentService _agentService;
        private readonly UnlockAchievementAction _unlockAction;

        [Inject]
        public StrengthInNumbersAchievementService(StrengthInNumbersAchievementDefinition definition, IAgentService agentService, UnlockAchievementAction unlockAction)
        {
            _definition = definition;
            _agentService = agentService;
            _unlockAction = unlockAction;
        }


        public void Tick(Tick tick)
        {
            // The comparison is inclusive: with the default 200, exactly 200 alive agents unlocks.
            // Later ticks keep calling the action, and AchievementService.Unlock returns early
            // once the achievement is unlocked.
            if (_agentService.AliveAgents.Count >= _definition.NumberOfRequiredAgents)
            {
                _unlockAction();
            }
        }
    }
}

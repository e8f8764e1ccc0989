using RALVALOR.Core.Achievements.Unlocking.State;

using System;

namespace RALVALOR.Core.Achievements.Unlocking.Definitions
{
    /// <summary>
    /// For achievements with a state
    /// </summary>
    public interface IStatefulAchievementDefinition
    {
        object GetStateFunc(Func<UnlockAchievementsStateDto> stateFunc);
        Type StateType { get; }
    }
}

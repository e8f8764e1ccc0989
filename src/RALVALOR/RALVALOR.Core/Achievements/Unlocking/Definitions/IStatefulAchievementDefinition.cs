/*
 * Lets a definition with typed state hand out a StateFunc<TState>. The StateFunc calls the
 * supplied DTO getter on every invocation and extracts this definition's part. StateType names
 * exactly that StateFunc type, so a container binding matches.
 */
using System;
using RALVALOR.Core.Achievements.Unlocking.State;

namespace RALVALOR.Core.Achievements.Unlocking.Definitions
{
    public interface IStatefulAchievementDefinition<out TState> : IStatefulAchievementDefinition
    {
        TState ExtractState(UnlockAchievementsStateDto state);
        
        object IStatefulAchievementDefinition.GetStateFunc(Func<UnlockAchievementsStateDto> stateFunc)
        {
            return new StateFunc<TState>(() => ExtractState(stateFunc()));
        }
        
        Type IStatefulAchievementDefinition.StateType => typeof(StateFunc<>).MakeGenericType(typeof(TState));
    }
}

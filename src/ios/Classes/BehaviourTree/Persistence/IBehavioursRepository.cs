/*
 * Store for the single saved record of the behaviour trees' state.
 */
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.BehaviourTree {
    public interface IBehavioursRepository : ISingleRepository<BehavioursDto> {
    }
}

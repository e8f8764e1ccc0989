/*
 * Store for the single saved record of achievement unlock state.
 */
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Achievements.Unlocking.State
{
    public interface IUnlockAchievementsStateRepository : ISingleRepository<UnlockAchievementsStateDto>
    {
    }
}

/*
 * Ticked service for achievement unlocking; it declares no members beyond ITickable's.
 */
using RALVALOR.Core.Time;

namespace RALVALOR.Core.Achievements.Unlocking
{
    public interface IUnlockAchievementsService : ITickable
    {
    }
}

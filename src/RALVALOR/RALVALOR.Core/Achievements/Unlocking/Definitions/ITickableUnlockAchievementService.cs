/*
 * Achievement unlock service driven by game ticks; it adds nothing beyond ITickable.
 */
using RALVALOR.Core.Time;

namespace RALVALOR.Core.Achievements.Unlocking.Definitions
{
    public interface ITickableUnlockAchievementService : ITickable
    {
    }
}

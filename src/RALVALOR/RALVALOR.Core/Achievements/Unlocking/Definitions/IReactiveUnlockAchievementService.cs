/*
 * Achievement unlock service whose only member is Initialize; it declares no tick.
 */
namespace RALVALOR.Core.Achievements.Unlocking.Definitions
{
    public interface IReactiveUnlockAchievementService
    {
        void Initialize();
    }
}

/*
 * A delegate type for a callback that takes no arguments and returns nothing.
 */
namespace RALVALOR.Core.Achievements.Unlocking
{
    public delegate void UnlockAchievementAction();
}

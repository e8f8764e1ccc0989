/*
 * A service contract that exposes the achievement list, unlocks by id, checks unlock state and
 * existence, and clears all.
 */
using System.Collections.Generic;

namespace RALVALOR.Core.Achievements
{
    public interface IAchievementService
    {
        IList<Achievement> Achievements { get; }

        void Unlock(AchievementId id);

        bool IsUnlocked(AchievementId id);

        bool Exists(AchievementId id);

        void ClearAll();
    }
}

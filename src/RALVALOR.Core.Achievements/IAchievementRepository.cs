/*
 * A contract for an achievement store: an event and a flag for when loading is done, unlock and
 * clear per id, a separate Commit call, and per-id queries.
 */
using System.Collections.Generic;

namespace RALVALOR.Core.Achievements
{
    public delegate void OnAchievementsLoaded();

    public interface IAchievementRepository
    {
        event OnAchievementsLoaded OnLoaded;
        bool IsLoaded { get; }

        IEnumerable<AchievementId> Ids { get; }

        void Unlock(AchievementId id);

        void Clear(AchievementId id);

        void Commit();

        bool IsUnlocked(AchievementId id);

        bool IsHidden(AchievementId id);

        string GetName(AchievementId id);

        string GetDescription(AchievementId id);
    }
}

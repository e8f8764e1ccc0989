/*
 * Moves the single unlock-progress DTO between GameData and this repository. Write reads
 * FindOne().Value, so a DTO must have been saved first.
 */
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Achievements.Unlocking.State
{
    public class UnlockAchievementsStateRepository : SingleRepository<UnlockAchievementsStateDto>, IUnlockAchievementsStateRepository
    {
        public override void Read(GameData data)
        {
            Save(data.unlockAchievementsState);
        }

        public override void Write(GameData data)
        {
            data.unlockAchievementsState = FindOne().Value;
        }
    }
}

using System;

namespace RALVALOR.Core.Achievements.Unlocking.Definitions
{
    /// <summary>
    /// For achievements with no state
    /// </summary>
    public interface IAchievementDefinition
    {
        public bool Enabled { get; }
        AchievementId Id { get; }
        Type ServiceType { get; }
    }
}

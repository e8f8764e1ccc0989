/*
 * Holds one achievement's id, its localization keys, its hidden flag and whether it is unlocked.
 * After construction, Unlock and Clear are the only ways the unlocked state changes, and repeating
 * either call has no further effect.
 */
using JetBrains.Annotations;
using RALVALOR.Core.Localization;

namespace RALVALOR.Core.Achievements
{
    public class Achievement
    {
        public Achievement(AchievementId id, string name, string description, bool unlocked, bool hidden)
        {
            Id = id;
            Name = name;
            Description = description;
            Unlocked = unlocked;
            Hidden = hidden;
        }

        public AchievementId Id { get; }
        /// <summary>
        /// Name and Description hold localization keys, not display text, and either may be null.
        /// </summary>
        [LocaKey, CanBeNull] public string Name { get; }
        [LocaKey, CanBeNull] public string Description { get; }
        public bool Unlocked { get; private set; }
        public bool Hidden { get; }

        public void Unlock()
        {
            Unlocked = true;
        }

        public void Clear()
        {
            Unlocked = false;
        }
    }
}

/*
 * Holds the unlocked ids in an in-memory set, which the constructor loads from one comma-separated
 * player prefs string. Unlock and Clear change only that set, and Commit writes it back and saves
 * the prefs.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Users;
using RALVALOR.Core.Util;
using Zenject;

namespace RALVALOR.Core.Achievements
{
    // Keeps the unlocked achievements in the player prefs, so that they stay unlocked in later runs.
    public class PlayerPrefsAchievementRepository : IAchievementRepository
    {
        private readonly IPlayerPrefsRepository _playerPrefsRepository;
        private readonly ISet<AchievementId> _unlocked;

        public event OnAchievementsLoaded OnLoaded;

        [Inject]
        public PlayerPrefsAchievementRepository(IPlayerPrefsRepository playerPrefsRepository)
        {
            _playerPrefsRepository = playerPrefsRepository;
            // Names that FindByName does not resolve are dropped, and Commit writes ToSteamKey, so
            // FindByName must accept that form for an id to survive a reload.
            _unlocked = new HashSet<AchievementId>(
                (playerPrefsRepository.HasKey(PlayerPrefsKey.UnlockedAchievements)
                    ? playerPrefsRepository.GetString(PlayerPrefsKey.UnlockedAchievements)
                    : "")
                .Split(',')
                .Select(AchievementIdExtensions.FindByName)
                .Where(id => id.HasValue)
                .Select(id => id.Value));
            IsLoaded = true;
            OnLoaded?.Invoke();
        }

        public bool IsLoaded { get; }

        public IEnumerable<AchievementId> Ids => Enums.GetValues<AchievementId>();

        /// <summary>
        /// Changes stay in memory until Commit; adding an id already present or clearing an absent
        /// one changes nothing.
        /// </summary>
        public void Unlock(AchievementId id) => _unlocked.Add(id);

        public void Clear(AchievementId id) => _unlocked.Remove(id);

        public void Commit()
        {
            _playerPrefsRepository.SetString(PlayerPrefsKey.UnlockedAchievements,
                string.Join(",", _unlocked.Select(id => id.ToSteamKey())));
            _playerPrefsRepository.Save();
        }

        public bool IsUnlocked(AchievementId id) => _unlocked.Contains(id);

        public bool IsHidden(AchievementId id) => false;

        /// <summary>
        /// Without a localization entry the enum name is shown and the description is empty.
        /// </summary>
        public string GetName(AchievementId id) => id.HasLoca() ? id.ToNameLocaKey().Localize() : id.ToString();

        public string GetDescription(AchievementId id) => id.HasLoca() ? id.ToDescriptionLocaKey().Localize() : "";
    }
}

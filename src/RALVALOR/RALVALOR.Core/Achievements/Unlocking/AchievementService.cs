/*
 * Keeps an in-memory table of achievements, built from the repository each time it loads, and
 * forwards unlock and clear changes back to the repository. Only ids that the repository knows and
 * that also have a definition are kept. Unlock, IsUnlocked, Exists and ClearAll all read that
 * table. They can only be used after the first load has filled it; before that the table is null.
 */
using System.Collections.Generic;
using System.Linq;
using UniRx;
using Zenject;
using RALVALOR.Core.Achievements.Unlocking.Definitions;
using RALVALOR.Core.Util.Logging;
using RALVALOR.Core.Util.UniRx;

namespace RALVALOR.Core.Achievements
{
    public class AchievementService : IAchievementService, IInitializable
    {
        private static readonly Logger Logger = LoggerFactory.GetLogger(typeof(AchievementService));

        private readonly IAchievementRepository _achievementRepository;
        private readonly IList<IAchievementDefinition> _definitions;
        /// <summary>
        /// Keyed copy of Achievements, rebuilt together with it on every load, so lookups and the
        /// public list share the same Achievement objects.
        /// </summary>
        private IDictionary<AchievementId, Achievement> _achievements;

        [Inject]
        public AchievementService(IAchievementRepository achievementRepository, IList<IAchievementDefinition> definitions)
        {
            _achievementRepository = achievementRepository;
            _definitions = definitions;
        }

        public IList<Achievement> Achievements { get; private set; }

        /// <summary>
        /// An id missing from the table throws here from the dictionary indexer. An already
        /// unlocked id returns before anything is written, so repeated calls cost nothing and
        /// commit nothing.
        /// </summary>
        public void Unlock(AchievementId id)
        {
            if (_achievements[id].Unlocked)
            {
                return;
            }

            _achievements[id].Unlock();
            _achievementRepository.Unlock(id);
            _achievementRepository.Commit();
        }

        public bool IsUnlocked(AchievementId id)
        {
            Achievement achievement;
            return _achievements.TryGetValue(id, out achievement) && achievement.Unlocked;
        }

        public bool Exists(AchievementId id)
        {
            return _achievements.ContainsKey(id);
        }

        /// <summary>
        /// Resets each in-memory achievement and its repository entry, then commits once for the
        /// whole batch.
        /// </summary>
        public void ClearAll()
        {
            foreach (var id in _achievements.Keys)
            {
                _achievements[id].Clear();
                _achievementRepository.Clear(id);
            }

            _achievementRepository.Commit();
        }

        public void Initialize()
        {
            _achievementRepository.OnLoadedAsObservable()
                .Subscribe(_ =>
                {
                    // Intersect keeps the repository's order and drops duplicates, so ToDictionary
                    // below cannot hit a duplicate key. For example, repository ids A, B, C with
                    // definitions for B, C, D yield B, C.
                    var ids = _achievementRepository.Ids.Intersect(_definitions.Select(d => d.Id)).ToArray();
                    Achievements = ids.Select(id =>
                    {
                        var unlocked = _achievementRepository.IsUnlocked(id);
                        var name = _achievementRepository.GetName(id);
                        var description = _achievementRepository.GetDescription(id);
                        var hidden = _achievementRepository.IsHidden(id);
                        return new Achievement(id, name, description, unlocked, hidden);
                    }).ToList();
                    _achievements = Achievements.ToDictionary(a => a.Id);
                    
                    Logger.LogDebug($"Initialized {_achievements.Count} achievements: {string.Join(", ", ids)}");
                })
                .AddToProject();
        }
    }
}

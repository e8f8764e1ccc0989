/*
 * Saves and restores the current save game by calling injected persistence services, repositories
 * and observers in a fixed order around the save game's game data. It marks each run in the shared
 * status service, which permits only one persist or restore at a time.
 */
using System.Collections.Generic;
using System.Diagnostics;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.Logging;
using Zenject;

namespace RALVALOR.Core.Persistence
{
    public class SaveGamePersistenceService : ISaveGamePersistenceService
    {
        private static readonly Logger Logger = LoggerFactory.GetLogger(typeof(SaveGamePersistenceService));

        private readonly ISaveGameService _saveGameService;
        private readonly IList<IPersistenceService> _persistenceServices;
        private readonly IList<IPersistenceObserver> _persistenceObservers;
        private readonly IList<IRepository> _repositories;
        private readonly SaveGamePersistenceStatusService _saveGamePersistenceStatusService;

        [Inject]
        public SaveGamePersistenceService(
            ISaveGameService saveGameService,
            IList<IPersistenceService> persistenceServices,
            IList<IPersistenceObserver> persistenceObservers,
            IList<IRepository> repositories,
            SaveGamePersistenceStatusService saveGamePersistenceStatusService
        )
        {
            _saveGameService = saveGameService;
            _persistenceServices = persistenceServices;
            _persistenceObservers = persistenceObservers;
            _repositories = repositories;
            _saveGamePersistenceStatusService = saveGamePersistenceStatusService;
        }

        public void Persist()
        {
            // SetPersisting throws unless the status is Done, so a persist that overlaps another
            // persist or a restore fails here before any service or repository is called.
            _saveGamePersistenceStatusService.SetPersisting();
            var stopwatch = Stopwatch.StartNew();

            // The game data is fetched once, and every repository below is given this same object.
            var gameData = _saveGameService.SaveGame.GameData;

            // Every persistence service saves before any repository writes the game data.
            _persistenceServices.ForEach(service => { service.Save(); });
            _repositories.ForEach(repository => { repository.Write(gameData); });

            stopwatch.Stop();
            Logger.LogDebug($"Persisting of save game done in {stopwatch.ElapsedMilliseconds}ms");

            _saveGamePersistenceStatusService.SetDone();
        }

        public bool Restore()
        {
            _saveGamePersistenceStatusService.SetRestoring();
            var stopwatch = Stopwatch.StartNew();

            var gameData = _saveGameService.SaveGame.GameData;
            try
            {
                // Restore runs in the opposite order to Persist: repositories read into the game
                // data first, then services load and observers are notified last.
                _repositories.ForEach(repository => { repository.Read(gameData); });
                _persistenceServices.ForEach(service => { service.Load(); });
                _persistenceObservers.ForEach(service => { service.OnLoaded(); });
            }
            catch (System.Exception e)
            {
                Logger.LogException(e);
                // An exception from any step ends the restore and skips the timing log. The status
                // is reset to Done before returning false, so a later Persist or Restore can pass
                // its Done check.
                _saveGamePersistenceStatusService.SetDone();
                return false;
            }

            stopwatch.Stop();
            Logger.LogDebug($"Restoring of save game done in {stopwatch.ElapsedMilliseconds}ms");

            _saveGamePersistenceStatusService.SetDone();
            return true;
        }
    }
}

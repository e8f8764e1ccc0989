/*
 * Owns the current Run. Initialize starts a fresh run with a generated id and a run count
 * incremented in player prefs. Save stores the run's DTO in the run repository. Load replaces the
 * run with one rebuilt from the stored DTO, keeping its saved play time.
 */
using RALVALOR.Core.Persistence;
using RALVALOR.Core.Users;
using RALVALOR.Core.Util;
using Zenject;

namespace RALVALOR.Core.Models.Run
{
    public class RunService : IRunService, IInitializable, IPersistenceService
    {
        private readonly IPlayerPrefsRepository _playerPrefsRepository;
        private readonly IRunRepository _runRepository;

        [Inject]
        public RunService(IPlayerPrefsRepository playerPrefsRepository, IRunRepository runRepository)
        {
            _playerPrefsRepository = playerPrefsRepository;
            _runRepository = runRepository;
        }

        public Run Run { get; private set; }

        public void Initialize()
        {
            var runId = IdGenerator.Generate();
            var runCount = GetRunCount();
            Run = new Run(runId, runCount);
        }

        private int GetRunCount()
        {
            // A missing key counts as zero runs, so the first run gets count 1; a stored 4 yields
            // 5. The new count is written back and the prefs are saved immediately.
            var oldRunCount = _playerPrefsRepository.HasKey(PlayerPrefsKey.RunCount)
                ? _playerPrefsRepository.GetInt(PlayerPrefsKey.RunCount)
                : 0;
            var runCount = oldRunCount + 1;
            _playerPrefsRepository.SetInt(PlayerPrefsKey.RunCount, runCount);
            _playerPrefsRepository.Save();
            return runCount;
        }

        public void Save()
        {
            _runRepository.Save(Run.ToDto());
        }

        public void Load()
        {
            var dto = _runRepository.FindOne().Value;
            // The rebuilt Run's stopwatch is not running, so its play time stays at the loaded
            // value until StartRunTimer is called.
            Run = new Run(dto.RunId, dto.RunCount, dto.RunPlayTimeInSeconds);
        }
    }
}

/*
 * Ticking waits for Start: _isStarted turns true only after the restore, or after the intro,
 * choice and map start have finished. From then on, each Update turns scaled frame time into at
 * most one whole tick.
 */
using Cysharp.Threading.Tasks;
using RALVALOR.Core.AutoPlay;
using RALVALOR.Core.Models.CutScenes.Intro;
using RALVALOR.Core.Models.Run;
using RALVALOR.Core.Models.StartingChoices;
using RALVALOR.Core.Persistence;
using RALVALOR.Core.Persistence.Autosave;
using RALVALOR.Core.Telemetry;
using RALVALOR.Core.Time;
using RALVALOR.Core.Util.UniRx;
using UniRx;
using UnityEngine;
using Zenject;

namespace RALVALOR.Core
{
    // The game loop of the Main scene: starts the map after the intro cut scene and the starting choice (or restores the
    // save game) and advances the world tick by tick.
    public class GameLoop : MonoBehaviour
    {
        private IWorldService _worldService;
        private ITickService _tickService;
        private IAutoPlayService _autoPlayService;
        private IAutoSaveService _autoSaveService;
        private ISaveGameService _saveGameService;
        private ISaveGamePersistenceService _saveGamePersistenceService;
        private IRunService _runService;
        private IMainSceneTelemetryService _mainSceneTelemetryService;
        private IIntroCutSceneService _introCutSceneService;
        private IStartingChoiceService _startingChoiceService;
        /// <summary>
        /// Set last in Start, after every awaited step, so Update does nothing while the intro or
        /// the starting choice is still pending.
        /// </summary>
        private bool _isStarted;

        /// <summary>
        /// Zenject fills these fields through method injection, and Start and Update rely on them
        /// being set.
        /// </summary>
        [Inject]
        public void Construct(
            IWorldService worldService,
            ITickService tickService,
            IAutoPlayService autoPlayService,
            IAutoSaveService autoSaveService,
            ISaveGameService saveGameService,
            ISaveGamePersistenceService saveGamePersistenceService,
            IRunService runService,
            IMainSceneTelemetryService mainSceneTelemetryService,
            IIntroCutSceneService introCutSceneService,
            IStartingChoiceService startingChoiceService)
        {
            _worldService = worldService;
            _tickService = tickService;
            _autoPlayService = autoPlayService;
            _autoSaveService = autoSaveService;
            _saveGameService = saveGameService;
            _saveGamePersistenceService = saveGamePersistenceService;
            _runService = runService;
            _mainSceneTelemetryService = mainSceneTelemetryService;
            _introCutSceneService = introCutSceneService;
            _startingChoiceService = startingChoiceService;
        }

        /// <summary>
        /// Unity calls Start once before this object's first Update; at the first await it returns,
        /// and Update keeps being called while the rest completes.
        /// </summary>
        private async UniTask Start()
        {
            // Restores only when loading was requested and a save exists; otherwise a new run
            // starts, even if loading was requested without a save.
            if (_saveGameService.ShouldLoadFromSaveGame && _saveGameService.Status.Value == SaveGameStatus.Exists)
            {
                _saveGamePersistenceService.Restore();
            }
            else
            {
                await _introCutSceneService.Play();
                if (_startingChoiceService.ShouldShow)
                {
                    await _startingChoiceService.Show();
                }

                // The delayed choice effects are applied after StartMap, so they act on the
                // started map; the run-started event is sent only for new runs.
                _worldService.StartMap();
                _startingChoiceService.ApplyDelayedEffects();
                _mainSceneTelemetryService.SendRunStartedEvent();
            }

            // This and the day subscription run for restored and new runs alike, each time a day
            // change sends a start-of-day event.
            _runService.Run.StartRunTimer();
            _tickService.Tick.OnDayChangedAsObservable()
                .Subscribe(_ => _mainSceneTelemetryService.SendRunStartOfDayEvent(_tickService.Tick))
                .AddToScene();
            _isStarted = true;
        }

        private void Update()
        {
            var tick = _tickService.Tick;
            // While the tick is paused no frame time accumulates, so resuming does not trigger a
            // burst of ticks.
            if (!_isStarted || tick.IsPaused)
            {
                return;
            }

            tick.Increment(UnityEngine.Time.deltaTime * tick.TimeScale);
            // A whole tick runs once RoundWithFraction reaches Round + 1, for example 11.2 with
            // Round 10, and only one runs per Update however far it has advanced.
            if (tick.RoundWithFraction < tick.Round + 1)
            {
                return;
            }

            // The world, auto play and auto save all see the incremented tick, and CompleteTick
            // runs only after all three.
            tick.Increment();
            _worldService.DoTick();
            _autoPlayService.Tick();
            _autoSaveService.Tick(tick);
            tick.CompleteTick();
        }
    }
}

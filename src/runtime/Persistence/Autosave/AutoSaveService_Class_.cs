/*
 * Decides on each game tick whether to save the world by the autosave option the player picked,
 * and awaits the save when one is due. Tick checks the game status first and then IsDue. IsDue
 * reads the selected option from the repository on every call, so a changed setting applies from
 * the next tick. The day-based options count whole days of ticks from Tick.TicksPerDay.
 */
using System;
using Cysharp.Threading.Tasks;
using RALVALOR.Core.Models.Acts;
using RALVALOR.Core.Models.Game;
using RALVALOR.Core.Time;
using Zenject;

namespace RALVALOR.Core.Persistence.Autosave
{
    public class AutoSaveService : IAutoSaveService
    {
        private const int DaysBetweenSavesEveryFiveDays = 5;

        private readonly IAutoSaveOptionRepository _autoSaveOptionRepository;
        private readonly IWorldSaveGameService _worldSaveGameService;
        private readonly IGameService _gameService;
        private readonly IActService _actService;

        [Inject]
        public AutoSaveService(
            IAutoSaveOptionRepository autoSaveOptionRepository,
            IWorldSaveGameService worldSaveGameService,
            IGameService gameService,
            IActService actService
        )
        {
            _autoSaveOptionRepository = autoSaveOptionRepository;
            _worldSaveGameService = worldSaveGameService;
            _gameService = gameService;
            _actService = actService;
        }

        public async UniTask Tick(Tick tick)
        {
            if (_gameService.GameStatus == GameStatus.Over || !IsDue(tick))
            {
                return;
            }

            await _worldSaveGameService.Save();
        }

        private bool IsDue(Tick tick)
        {
            var autoSaveOption = _autoSaveOptionRepository.SelectedAutoSaveOption;
            switch (autoSaveOption)
            {
                case AutoSaveOption.Disabled:
                    return false;
                case AutoSaveOption.OncePerDay:
                    return tick.IsNthRound(Time.Tick.TicksPerDay);
                case AutoSaveOption.EveryFiveDays:
                    // Five days of ticks make the period: if TicksPerDay were 100, a save would
                    // fall every 500 ticks.
                    return tick.IsNthRound(Time.Tick.TicksPerDay * DaysBetweenSavesEveryFiveDays);
                case AutoSaveOption.AfterEachAct:
                    // an act other than the first starting this tick means the previous one is over
                    return _actService.ActBalancingsGroupedByTick.TryGetValue(tick.Round, out var act) && act.Id != ActId.One;
                default:
                    // A stored option value matching no case throws here, from inside Tick,
                    // instead of counting as disabled.
                    throw new ArgumentOutOfRangeException(nameof(autoSaveOption), autoSaveOption, null);
            }
        }
    }
}

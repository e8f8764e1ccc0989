/*
 * Tickable service that exposes the collected GameStats.
 */
using RALVALOR.Core.Time;

namespace RALVALOR.Core.Models.Game
{
    public interface IGameStatsService : ITickable
    {
        GameStats GameStats { get; }
    }
}

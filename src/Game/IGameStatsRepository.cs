/*
 * Single-record repository for GameStatsDto, with no members of its own.
 */
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Game {
    public interface IGameStatsRepository : ISingleRepository<GameStatsDto> {
    }
}

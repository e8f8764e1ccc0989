/*
 * Repository of FactionDto keyed by FactionType, adding nothing to IRepository.
 */
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Factions {
    public interface IFactionRepository : IRepository<FactionType, FactionDto> {
    }
}

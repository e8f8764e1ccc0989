/*
 * Gives ISingleRepository of MonumentDto its own type, with no added members.
 */
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Monument {
    public interface IMonumentRepository : ISingleRepository<MonumentDto> {
    }
}

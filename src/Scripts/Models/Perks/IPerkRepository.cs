/*
 * Repository of perk records under int keys.
 */
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Perks
{
    public interface IPerkRepository : IIntKeyRepository<PerkDto>
    {
    }
}

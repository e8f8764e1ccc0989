/*
 * Repository of outpost caravan records, keyed by an int.
 */
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Caravan
{
    public interface IOutpostCaravanRepository : IRepository<int, OutpostCaravanDto>
    {
    }
}

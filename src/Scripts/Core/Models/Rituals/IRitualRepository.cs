/*
 * Repository of ritual records, with one entry per quadrant id key.
 */
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Rituals
{
    public interface IRitualRepository : IRepository<QuadrantId, RitualDto>
    {
    }
}

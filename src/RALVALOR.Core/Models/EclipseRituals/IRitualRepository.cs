/*
 * Names the eclipse ritual DTO repository on the single repository interface, adding no members.
 */
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.EclipseRituals
{
    public interface IRitualRepository : ISingleRepository<EclipseRitualDto>
    {
    }
}

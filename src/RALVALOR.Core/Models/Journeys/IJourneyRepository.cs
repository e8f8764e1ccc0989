/*
 * Journey DTO repository on the int-key repository interface, adding no members.
 */
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Journeys
{
    public interface IJourneyRepository : IIntKeyRepository<JourneyDto>
    {
    }
}

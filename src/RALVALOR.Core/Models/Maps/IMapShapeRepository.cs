/*
 * Names the map shape DTO repository on the single repository interface, adding no members.
 */
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Maps
{
    public interface IMapShapeRepository : ISingleRepository<MapShapeDto>
    {
    }
}

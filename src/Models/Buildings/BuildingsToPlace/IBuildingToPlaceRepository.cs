/*
 * Gives IRepository over QuadrantId and BuildingToPlaceDto its own type, adding no members.
 */
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Buildings.BuildingsToPlace
{
	public interface IBuildingToPlaceRepository : IRepository<QuadrantId, BuildingToPlaceDto>
	{
	}
}

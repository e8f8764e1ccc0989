/*
 * Copies building-to-place entries between the save data and this repository: Read loads the saved
 * list, and Write replaces that list with every stored entry.
 */
using System.Linq;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Buildings.BuildingsToPlace
{
	public class BuildingToPlaceRepository : Repository<QuadrantId, BuildingToPlaceDto>, IBuildingToPlaceRepository
	{
		public override void Read(GameData data)
		{
			SaveAll(data.buildingToPlace);
		}

		public override void Write(GameData data)
		{
			data.buildingToPlace = FindAll().ToList();
		}
	}
}

/*
 * Handler that passes the building placed on a tile.
 */
using RALVALOR.Core.Models.Buildings;

namespace RALVALOR.Core.Models.Tiles
{
    public delegate void BuildingPlacedOnTileHandler(IBuilding building);
}

/*
 * Count takes a BuildingType and a Position and returns an int. IHasBuildingArea marks buildings
 * that expose an IBuildingArea.
 */
using RALVALOR.Core.Models.Buildings;

namespace RALVALOR.Core.Models.Area
{
  public interface IBuildingAreaStatsService
  {
    int Count(BuildingType buildingType, Position position);
  }

  public interface IHasBuildingArea
  : IBuilding,
    Time.ITickable,
    IPositionable,
    Environments.IPositionRestriction,
    IFocusable
  {
    IBuildingArea Area { get; }
  }
}

using RALVALOR.Core.Models.Buildings;

namespace RALVALOR.Core.Models.Area
{
  public delegate void BuildingAreaPositionsChangedHandler();

  public delegate void BuildingAreaStatusChangedHandler(bool shown);

  public interface IBuildingArea
  : Environments.IPositionRestriction
  {
    event BuildingAreaPositionsChangedHandler OnPositionsChanged;

    void Initialize(
      Balancings.Buildings.IBuildingBalancing balancing,
      Balancings.Buildings.BuildingModifiers modifiers
    );
  }

  public interface IBuildingAreaStatsService
  {
    int Count(BuildingType buildingType, Position position);
  }

  public interface ICanShowBuildingArea
  {
    event BuildingAreaStatusChangedHandler OnStatusChanged;
    void Show();
    void Hide();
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

/*
 * Keeps, for each building type, how many buildings of that type cover each position with their
 * area. The map for a type is rebuilt from scratch whenever a building with an area is placed or
 * destroyed, or when any building area reports changed positions. Count reads these maps and gives
 * 0 where nothing has been computed. Initialize must run to set up the subscriptions, and they are
 * tied to the scene.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Util.UniRx;
using UniRx;
using Zenject;

namespace RALVALOR.Core.Models.Area
{
  public class BuildingAreaStatsService : IInitializable, IBuildingAreaStatsService
  {
    private readonly IBuildingService _buildingService;

    /// <summary>
    /// The outer map is concurrent, and each inner map is swapped out whole by CalculateData rather
    /// than edited in place.
    /// </summary>
    private readonly IDictionary<BuildingType, IDictionary<Position, int>> _data =
      new ConcurrentDictionary<BuildingType, IDictionary<Position, int>>();

    [Inject]
    public BuildingAreaStatsService(IBuildingService buildingService)
    {
      _buildingService = buildingService;
    }

    public void Initialize()
    {
      _buildingService
        .OnBuildingPlacedAsObservable()
        .Subscribe(OnBuildingPlacedOrDestroyed)
        .AddToScene();

      _buildingService
        .OnBuildingDestroyedAsObservable()
        .Subscribe(OnBuildingPlacedOrDestroyed)
        .AddToScene();

      // Each building's area changes are turned into its building type; buildings without an area
      // add an empty stream, so only area buildings trigger a rebuild.
      _buildingService
        .Observe(
          b => b is IHasBuildingArea building
            ? building.Area.OnPositionsChangedAsObservable().Select(_ => b.Type)
            : Observable.Empty<BuildingType>()
        )
        .Subscribe(CalculateData)
        .AddToScene();
    }

    /// <summary>
    /// Returns 0 both for a type that has never been computed and for a position that no building
    /// of that type covers.
    /// </summary>
    public int Count(BuildingType buildingType, Position position)
    {
      if (_data.TryGetValue(buildingType, out var byPosition) &&
          byPosition.TryGetValue(position, out var count))
      {
        return count;
      }

      return 0;
    }

    /// <summary>
    /// Buildings without an area cannot affect any count, so they are skipped.
    /// </summary>
    private void OnBuildingPlacedOrDestroyed(IBuilding changedBuilding)
    {
      if (changedBuilding is not IHasBuildingArea)
      {
        return;
      }

      CalculateData(changedBuilding.Type);
    }

    /// <summary>
    /// Counts overlapping coverage: if two buildings of this type both include position P in their
    /// areas, P maps to 2. Building a fresh dictionary means positions no longer covered drop out
    /// instead of keeping old counts.
    /// </summary>
    private void CalculateData(BuildingType buildingType)
    {
      Dictionary<Position, int> count = new Dictionary<Position, int>();
      foreach (var building in _buildingService.GetBuildingsOfType<IHasBuildingArea>())
      {
        if (building.Type != buildingType)
        {
          continue;
        }

        foreach (var buildingPosition in building.Area.Positions)
        {
          if (!count.ContainsKey(buildingPosition))
          {
            count.Add(buildingPosition, 1);
          }
          else
          {
            count[buildingPosition]++;
          }
        }
      }

      // The finished map replaces the old entry only after every building has been counted.
      _data[buildingType] = count;
    }
  }
}

/*
 * Moves the visible building-area markers along with the building selection. Each selection change
 * gives the old and new building; the tiles under the old one's area are told to hide their
 * markers and those under the new one's area to show them. Results are handled on the main thread,
 * and the subscription is tied to the scene.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Tiles;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.UniRx;
using UniRx;
using Zenject;

namespace RALVALOR.Core.Models.Area
{
  public class SelectedBuildingAreaService : IInitializable
  {
    private readonly ISelectedBuildingService _selectedBuildingService;
    private readonly ITileService _tileService;

    [Inject]
    public SelectedBuildingAreaService(ISelectedBuildingService selectedBuildingService, ITileService tileService)
    {
      _selectedBuildingService = selectedBuildingService;
      _tileService = tileService;
    }

    public void Initialize()
    {
      _selectedBuildingService.OnBuildingSelectedAsObservable()
        .SmartObserveOnMainThread()
        .Subscribe(
          tuple =>
          {
            // Hiding comes before showing, so tiles covered by both the old and new areas end up
            // shown.
            var (old, current) = tuple;

            ToggleBuildingArea(
              ToPositions(old),
              area => area.Hide()
            );

            ToggleBuildingArea(
              ToPositions(current),
              area => area.Show()
            );
          }
        )
        .AddToScene();
    }

    /// <summary>
    /// A building without an area gives no positions, and so does null, since a null reference
    /// never matches the type pattern.
    /// </summary>
    private static IEnumerable<Position> ToPositions(IBuilding building)
    {
      return building is IHasBuildingArea selected
        ? selected.Area.Positions
        : Enumerable.Empty<Position>();
    }

    private void ToggleBuildingArea(IEnumerable<Position>               positions,
                                    System.Action<ICanShowBuildingArea> action)
    {
      // Each position is looked up as a tile, and the action runs on that tile's area marker.
      positions.Select(_tileService.Get).Select(t => t.BuildingArea).ForEach(action);
    }
  }
}

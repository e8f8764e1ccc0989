/*
 * Works out which positions around a building fall inside its area: those within a radius of any
 * of its tiles, not counting the tiles themselves. The radius is the balancing value plus the
 * modifier offset. Initialize must run before Positions, Contains or the radius are used, since
 * balancing and modifiers are unset until then. It also forwards changes in radius modifications
 * as OnPositionsChanged.
 */
using System.Collections.Generic;
using RALVALOR.Core.Balancings.Buildings;
using RALVALOR.Core.Environments;

namespace RALVALOR.Core.Models.Area
{
  public class BuildingArea : IBuildingArea
  {
    private readonly IPositionable _positionable;
    private IBuildingBalancing _balancing;
    private BuildingModifiers _modifiers;

    public BuildingArea(IPositionable positionable) { _positionable = positionable; }

    public IEnumerable<Position> Positions =>
      _positionable.Positions.WithinDistanceWithoutSelf(Radius);

    private int Radius => _balancing.AreaRadius + _modifiers.AreaRadiusOffset;

    public event BuildingAreaPositionsChangedHandler? OnPositionsChanged;

    public void Initialize(
      IBuildingBalancing balancing,
      BuildingModifiers modifiers)
    {
      _modifiers = modifiers;
      _balancing = balancing;

      // Any change to the radius modifications is reported as a change of positions, because the
      // radius decides which positions are covered.
      _modifiers.AreaRadiusModifications.OnChanged +=
        () => { OnPositionsChanged?.Invoke(); };
    }

    /// <summary>
    /// A position on any of the building's own tiles is rejected at once, even if other tiles are
    /// in range. Example with radius 2: tiles at distance 3 and 1 give true, but if one tile is at
    /// distance 0 the result is false.
    /// </summary>
    public bool Contains(Position position)
    {
      var radius = Radius;
      var isLocated = false;

      foreach (var location in _positionable.Positions)
      {
        var distance = location.DistanceTo(position);
        isLocated = isLocated || distance <= radius;
        if (distance == 0)
        {
          return false;
        }
      }

      return isLocated;
    }
  }
}

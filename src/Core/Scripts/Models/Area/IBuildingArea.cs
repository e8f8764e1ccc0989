/*
 * Declares the contract for a building's area and adds an extension that turns its parameterless
 * OnPositionsChanged event into an observable that emits the area itself.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Balancings.Buildings;
using RALVALOR.Core.Environments;
using UniRx;

namespace RALVALOR.Core.Models.Area
{
  public delegate void BuildingAreaPositionsChangedHandler();

  public interface IBuildingArea : IPositionRestriction
  {
    event BuildingAreaPositionsChangedHandler OnPositionsChanged;
    void Initialize(IBuildingBalancing balancing,
      BuildingModifiers          modifiers);

    IEnumerable<Position> Positions { get; }
  }

  public static class BuildingAreaExtensions
  {
    public static IObservable<IBuildingArea> OnPositionsChangedAsObservable(
      this IBuildingArea buildingArea)
    {
      // The handler adapter passes the captured area to the observer on each event; subscribing
      // adds the handler, and disposing the subscription removes it.
      return Observable.FromEvent<BuildingAreaPositionsChangedHandler, IBuildingArea>(
        h => () => h.Invoke(buildingArea),
        h => buildingArea.OnPositionsChanged += h,
        h => buildingArea.OnPositionsChanged -= h);
    }
  }
}

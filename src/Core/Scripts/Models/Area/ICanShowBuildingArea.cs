/*
 * Declares something that can show or hide a building area marker, with default members so
 * implementers may leave Shown, Show and Hide out, and an extension that exposes status changes as
 * an observable of the new shown state.
 */
using System;
using UniRx;

namespace RALVALOR.Core.Models.Area
{
  public delegate void BuildingAreaStatusChangedHandler(bool shown);

  public interface ICanShowBuildingArea
  {
    /// <summary>
    /// Default members: Shown reports false and Show and Hide do nothing unless an implementer
    /// provides its own versions.
    /// </summary>
    bool Shown => false;
    event BuildingAreaStatusChangedHandler? OnStatusChanged;

    void Show() { }
    void Hide() { }
  }

  public static class CanShowBuildingAreaExtensions
  {
    public static IObservable<bool> OnStatusChangedAsObservable(
      this ICanShowBuildingArea canShowBuildingArea)
    {
      return Observable.FromEvent<BuildingAreaStatusChangedHandler, bool>(
        h => m => h.Invoke(m),
        h => canShowBuildingArea.OnStatusChanged += h,
        h => canShowBuildingArea.OnStatusChanged -= h);
    }
  }
}

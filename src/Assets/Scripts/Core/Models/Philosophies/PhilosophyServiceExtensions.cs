/*
 * Wraps the service's two events as observables that first emit the current selected quadrant or
 * quadrant count. StartWith takes that value when the observable is built, not when it is
 * subscribed, and SelectedQuadrant needs at least one axis pair at that moment.
 */
using System;
using RALVALOR.Core.Models.Quadrants;
using UniRx;

namespace RALVALOR.Core.Models.Philosophies
{
  public static class PhilosophyServiceExtensions
  {
    public static IObservable<QuadrantId> OnSelectedQuadrantChangedAsObservable(this IPhilosophyService service) =>
      Observable.FromEvent<PhilosophyQuadrantChangedHandler, QuadrantId>(
          h => (id) => h(id),
          h => service.OnSelectedQuadrantChanged += h,
          h => service.OnSelectedQuadrantChanged -= h)
        .StartWith(service.SelectedQuadrant);

    public static IObservable<int> OnNumberOfQuadrantsChangedAsObservable(this IPhilosophyService service) =>
      Observable.FromEvent<PhilosophyNumberOfQuadrantsChangedHandler, int>(
          h => (count) => h(count),
          h => service.OnNumberOfQuadrantsChanged += h,
          h => service.OnNumberOfQuadrantsChanged -= h)
        .StartWith(service.NumberOfQuadrants);
  }
}

/*
 * Turns the tutorials service's events into observables that emit the affected tutorial.
 */
using System;
using UniRx;

namespace RALVALOR.Core.Models.Tutorials
{
    public static class TutorialsServiceExtensions
    {
        public static IObservable<ITutorial> OnActiveTutorialChangedAsObservable(this ITutorialsService service)
        {
            var observable = Observable.FromEvent<ActiveTutorialChangedHandler, ITutorial>(
                h => tutorial => h(tutorial),
                h => service.OnActiveTutorialChanged += h,
                h => service.OnActiveTutorialChanged -= h);

            // The current tutorial is replayed first only when one exists, so subscribers never
            // get a null item. The finished stream below has no first value at all.
            var activeTutorial = service.ActiveTutorial;
            
            return activeTutorial is null 
                ? observable 
                : observable.StartWith(activeTutorial);
        }

        public static IObservable<ITutorial> OnActiveTutorialFinishedAsObservable(this ITutorialsService service)
        {
            return Observable.FromEvent<ActiveTutorialFinishedHandler, ITutorial>(
                h => tutorial => h(tutorial),
                h => service.OnActiveTutorialFinished += h,
                h => service.OnActiveTutorialFinished -= h);
        }
    }
}

/*
 * Streams placements of the fire from the service's event. If the service already holds a fire
 * when this method is called, that fire is emitted first, so subscribers created after placement
 * still receive it.
 */
using System;
using RALVALOR.Core.Models.Buildings.Types;
using UniRx;

namespace RALVALOR.Core.Models.Buildings
{
public static class TheFireServiceExtensions
{
    public static IObservable<TheFire> OnTheFirePlacedAsObservable(this ITheFireService theFireService)
    {
        IObservable<TheFire> observable = Observable
            .FromEvent<TheFirePlacedHandler, TheFire>(
                h => (theFire) => h(theFire),
                h => theFireService.OnTheFirePlaced += h, 
                h => theFireService.OnTheFirePlaced -= h);
        
        if(theFireService.TheFire != null)
            observable = observable.StartWith(theFireService.TheFire);
        
        return observable;
    }
}
}

/*
 * Adapts the OnRepositioned event into a UniRx observable that subscribes to the service's event
 * when observed and unsubscribes when that subscription is disposed.
 */
using System;
using JetBrains.Annotations;
using UniRx;

namespace RALVALOR.Core.Camera
{
    [PublicAPI]
    public static class CameraRepositionServiceExtensions
    {
        public static IObservable<CameraRepositionRequest> OnRepositionedAsObservable(this ICameraRepositionService service)
        {
            // The conversion wraps each observer callback in a RepositionedHandler delegate.
            return Observable.FromEvent<RepositionedHandler, CameraRepositionRequest>(
                h => (r => h(r)),
                h => service.OnRepositioned += h,
                h => service.OnRepositioned -= h);
        }
    }
}

using System;
using UniRx;

namespace RALVALOR.Core.Util.UniRx
{
    public static class MainThreadObservableExtensions
    {
        // Emits at once what comes on Unity's main thread; what comes on another thread is handed to the main thread.
        public static IObservable<T> SmartObserveOnMainThread<T>(this IObservable<T> source)
        {
            return source.SelectMany(value => MainThreadDispatcher.IsInMainThread
                ? Observable.Return(value)
                : Observable.Return(value).ObserveOnMainThread());
        }
    }
}

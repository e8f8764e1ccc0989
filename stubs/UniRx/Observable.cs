// Stand-in for UniRx's Observable and its operators (UniRx, not served): each hands the work to System.Reactive.
using System;
using System.Collections.Generic;
using System.Reactive.Concurrency;
using Rx = System.Reactive.Linq.Observable;

namespace UniRx
{
    public static class Observable
    {
        public static IObservable<TEventArgs> FromEvent<TDelegate, TEventArgs>(Func<Action<TEventArgs>, TDelegate> conversion,
            Action<TDelegate> addHandler, Action<TDelegate> removeHandler) =>
            Rx.FromEvent(conversion, addHandler, removeHandler, ImmediateScheduler.Instance);

        public static IObservable<Unit> FromEvent<TDelegate>(Func<Action, TDelegate> conversion,
            Action<TDelegate> addHandler, Action<TDelegate> removeHandler) =>
            Rx.FromEvent<TDelegate, Unit>(h => conversion(() => h(Unit.Default)), addHandler, removeHandler, ImmediateScheduler.Instance);

        public static IObservable<T> Empty<T>() => Rx.Empty<T>();
        public static IObservable<T> Return<T>(T value) => Rx.Return(value, ImmediateScheduler.Instance);

        public static IObservable<long> EveryUpdate()
        {
            return MainThreadDispatcher.Updates;
        }

        public static IObservable<T> Merge<T>(params IObservable<T>[] sources) => Rx.Merge(sources);
        public static IObservable<T> Merge<T>(this IEnumerable<IObservable<T>> sources) => Rx.Merge(sources);
        public static IObservable<T> Merge<T>(this IObservable<IObservable<T>> sources) => Rx.Merge(sources);
        public static IObservable<T> Merge<T>(this IObservable<T> first, params IObservable<T>[] seconds) =>
            Rx.Merge(Prepend(first, seconds));
        public static IObservable<T> Concat<T>(params IObservable<T>[] sources) => Rx.Concat(sources);
        public static IObservable<T> Concat<T>(this IEnumerable<IObservable<T>> sources) => Rx.Concat(sources);
        public static IObservable<T> Concat<T>(this IObservable<T> first, params IObservable<T>[] seconds) =>
            Rx.Concat(Prepend(first, seconds));
        public static IObservable<IList<T>> CombineLatest<T>(this IEnumerable<IObservable<T>> sources) => Rx.CombineLatest(sources);
        public static IObservable<IList<T>> CombineLatest<T>(params IObservable<T>[] sources) => Rx.CombineLatest(sources);
        public static IObservable<TResult> CombineLatest<TLeft, TRight, TResult>(this IObservable<TLeft> left,
            IObservable<TRight> right, Func<TLeft, TRight, TResult> selector) => Rx.CombineLatest(left, right, selector);
        public static IObservable<TResult> CombineLatest<T1, T2, T3, TResult>(this IObservable<T1> source1,
            IObservable<T2> source2, IObservable<T3> source3, Func<T1, T2, T3, TResult> selector) =>
            Rx.CombineLatest(source1, source2, source3, selector);
        public static IObservable<TResult> CombineLatest<T1, T2, T3, T4, TResult>(this IObservable<T1> source1,
            IObservable<T2> source2, IObservable<T3> source3, IObservable<T4> source4, Func<T1, T2, T3, T4, TResult> selector) =>
            Rx.CombineLatest(source1, source2, source3, source4, selector);
        public static IObservable<TResult> CombineLatest<T1, T2, T3, T4, T5, T6, TResult>(this IObservable<T1> source1,
            IObservable<T2> source2, IObservable<T3> source3, IObservable<T4> source4, IObservable<T5> source5,
            IObservable<T6> source6, Func<T1, T2, T3, T4, T5, T6, TResult> selector) =>
            Rx.CombineLatest(source1, source2, source3, source4, source5, source6, selector);

        public static IObservable<T> Where<T>(this IObservable<T> source, Func<T, bool> predicate) => Rx.Where(source, predicate);
        public static IObservable<TR> Select<T, TR>(this IObservable<T> source, Func<T, TR> selector) => Rx.Select(source, selector);
        public static IObservable<TR> SelectMany<T, TR>(this IObservable<T> source, Func<T, IObservable<TR>> selector) =>
            Rx.SelectMany(source, selector);
        public static IObservable<TR> SelectMany<T, TR>(this IObservable<T> source, Func<T, IEnumerable<TR>> selector) =>
            Rx.SelectMany(source, selector);
        public static IObservable<T> Do<T>(this IObservable<T> source, Action<T> onNext) => Rx.Do(source, onNext);
        public static IObservable<T> StartWith<T>(this IObservable<T> source, T value) =>
            Rx.StartWith(source, ImmediateScheduler.Instance, value);
        public static IObservable<T> StartWith<T>(this IObservable<T> source, Func<T> valueFactory) =>
            Rx.Defer(() => Rx.StartWith(source, ImmediateScheduler.Instance, valueFactory()));
        /// <summary>
        /// Unlike UniRx, whose First sends an InvalidOperationException when the source completes
        /// without a value (or without one that matches the predicate), this stub just completes
        /// empty, since Take(1) raises no error.
        /// </summary>
        public static IObservable<T> First<T>(this IObservable<T> source) => Rx.Take(source, 1);
        public static IObservable<T> First<T>(this IObservable<T> source, Func<T, bool> predicate) => Rx.Take(Rx.Where(source, predicate), 1);
        /// <summary>
        /// Last also completes empty here on an empty source, where UniRx's Last sends an
        /// InvalidOperationException.
        /// </summary>
        public static IObservable<T> Last<T>(this IObservable<T> source) => Rx.TakeLast(source, 1);
        public static IObservable<T> Skip<T>(this IObservable<T> source, int count) => Rx.Skip(source, count);
        public static IObservable<T> Take<T>(this IObservable<T> source, int count) => Rx.Take(source, count);
        public static IObservable<T> TakeUntil<T, TOther>(this IObservable<T> source, IObservable<TOther> other) => Rx.TakeUntil(source, other);
        public static IObservable<T> TakeWhile<T>(this IObservable<T> source, Func<T, bool> predicate) => Rx.TakeWhile(source, predicate);
        public static IObservable<T> DistinctUntilChanged<T>(this IObservable<T> source) => Rx.DistinctUntilChanged(source);
        public static IObservable<T> Switch<T>(this IObservable<IObservable<T>> sources) => Rx.Switch(sources);
        public static IObservable<T> AsObservable<T>(this IObservable<T> source) => Rx.AsObservable(source);
        public static IObservable<Unit> AsUnitObservable<T>(this IObservable<T> source) => Rx.Select(source, _ => Unit.Default);
        public static IObservable<T> Aggregate<T>(this IObservable<T> source, Func<T, T, T> accumulator) => Rx.Aggregate(source, accumulator);
        public static IObservable<T> Repeat<T>(this IObservable<T> source) => Rx.Repeat(source);
        /// <summary>
        /// The scheduler is cast to RxScheduler, so any other IScheduler throws
        /// InvalidCastException here, whereas UniRx's Delay runs on whatever scheduler it is given.
        /// </summary>
        public static IObservable<T> Delay<T>(this IObservable<T> source, TimeSpan dueTime, IScheduler scheduler) =>
            Rx.Delay(source, dueTime, ((RxScheduler)scheduler).Inner);
        public static IObservable<T> ObserveOnMainThread<T>(this IObservable<T> source) => Rx.ObserveOn(source, MainThreadDispatcher.Context);

        public static IDisposable Subscribe<T>(this IObservable<T> source) => source.Subscribe(new ActionObserver<T>(_ => { }));
        public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext) => source.Subscribe(new ActionObserver<T>(onNext));
        public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext, Action onCompleted) =>
            source.Subscribe(new ActionObserver<T>(onNext, onCompleted: onCompleted));
        public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext, Action<Exception> onError) =>
            source.Subscribe(new ActionObserver<T>(onNext, onError));

        private static IObservable<T>[] Prepend<T>(IObservable<T> first, IObservable<T>[] seconds)
        {
            var all = new IObservable<T>[seconds.Length + 1];
            all[0] = first;
            seconds.CopyTo(all, 1);
            return all;
        }

        // UniRx rethrows an error that has no handler, as Rx does.
        private sealed class ActionObserver<T> : IObserver<T>
        {
            private readonly Action<T> _onNext;
            private readonly Action<Exception> _onError;
            private readonly Action _onCompleted;

            public ActionObserver(Action<T> onNext, Action<Exception> onError = null, Action onCompleted = null)
            {
                _onNext = onNext;
                _onError = onError ?? (e => System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e).Throw());
                _onCompleted = onCompleted ?? (() => { });
            }

            public void OnNext(T value) => _onNext(value);
            public void OnError(Exception error) => _onError(error);
            public void OnCompleted() => _onCompleted();
        }
    }
}

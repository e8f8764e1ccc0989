// Stand-in for UniRx (reactive extensions for Unity, not served by any registry). The work is handed to the
// System.Reactive package: subjects, operators and schedulers are Rx's; this file adds UniRx's names for them.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reactive.Concurrency;
using System.Reactive.Subjects;
using System.Threading;

namespace UniRx
{
    [Serializable]
    public readonly struct Unit : IEquatable<Unit>
    {
        public static readonly Unit Default = new Unit();

        public bool Equals(Unit other) => true;
        public override bool Equals(object obj) => obj is Unit;
        public override int GetHashCode() => 0;
        public override string ToString() => "()";
    }

    public interface ISubject<T> : IObserver<T>, IObservable<T>
    {
    }

    public sealed class Subject<T> : ISubject<T>, IDisposable
    {
        private readonly System.Reactive.Subjects.Subject<T> _subject = new System.Reactive.Subjects.Subject<T>();

        public bool HasObservers => _subject.HasObservers;

        public void OnNext(T value) => _subject.OnNext(value);
        public void OnError(Exception error) => _subject.OnError(error);
        public void OnCompleted() => _subject.OnCompleted();
        public IDisposable Subscribe(IObserver<T> observer) => _subject.Subscribe(observer);
        public void Dispose() => _subject.Dispose();
    }

    public sealed class CompositeDisposable : ICollection<IDisposable>, IDisposable
    {
        private readonly System.Reactive.Disposables.CompositeDisposable _disposables = new System.Reactive.Disposables.CompositeDisposable();

        public int Count => _disposables.Count;
        public bool IsReadOnly => false;
        public bool IsDisposed => _disposables.IsDisposed;

        public void Add(IDisposable item) => _disposables.Add(item);
        public bool Remove(IDisposable item) => _disposables.Remove(item);
        public void Clear() => _disposables.Clear();
        public bool Contains(IDisposable item) => _disposables.Contains(item);
        public void CopyTo(IDisposable[] array, int arrayIndex) => _disposables.CopyTo(array, arrayIndex);
        public IEnumerator<IDisposable> GetEnumerator() => _disposables.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        public void Dispose() => _disposables.Dispose();
    }

    public static class DisposableExtensions
    {
        public static T AddTo<T>(this T disposable, ICollection<IDisposable> container) where T : IDisposable
        {
            container.Add(disposable);
            return disposable;
        }
    }

    public interface IScheduler
    {
        DateTimeOffset Now { get; }
        IDisposable Schedule(Action action);
        IDisposable Schedule(TimeSpan dueTime, Action action);
    }

    // UniRx's scheduler over one of Rx's, to which the operators hand the work.
    internal sealed class RxScheduler : IScheduler
    {
        public RxScheduler(System.Reactive.Concurrency.IScheduler inner)
        {
            Inner = inner;
        }

        internal System.Reactive.Concurrency.IScheduler Inner { get; }

        public DateTimeOffset Now => Inner.Now;
        public IDisposable Schedule(Action action) => Inner.Schedule(action);
        public IDisposable Schedule(TimeSpan dueTime, Action action) => Inner.Schedule(dueTime, action);
    }

    public static class Scheduler
    {
        // Unity's main thread, whose time runs with the player loop's frames (unscaled).
        public static IScheduler MainThreadIgnoreTimeScale { get; } = new RxScheduler(MainThreadDispatcher.Scheduler);
    }

    // The player loop's frames: EveryUpdate and the main-thread schedulers advance with them. The main thread is the one
    // that runs the frames (before the first frame, the one that first used the dispatcher); work posted from other
    // threads runs on it in the next frame.
    public static class MainThreadDispatcher
    {
        internal static readonly System.Reactive.Subjects.Subject<long> Updates = new System.Reactive.Subjects.Subject<long>();
        internal static readonly HistoricalScheduler Scheduler = new HistoricalScheduler();
        internal static readonly SynchronizationContext Context = new MainThreadContext();
        private static readonly ConcurrentQueue<(Action<object> Action, object State)> Posted = new ConcurrentQueue<(Action<object>, object)>();
        private static Thread _mainThread = Thread.CurrentThread;
        private static long _frame;

        static MainThreadDispatcher()
        {
            UnityEngine.GameObject.FrameUpdated += () =>
            {
                _mainThread = Thread.CurrentThread;
                while (Posted.TryDequeue(out var work))
                    work.Action(work.State);
                Scheduler.AdvanceBy(TimeSpan.FromSeconds(UnityEngine.Time.deltaTime));
                Updates.OnNext(_frame++);
            };
        }

        public static bool IsInMainThread => Thread.CurrentThread == _mainThread;

        public static void Post(Action<object> action, object state) => Posted.Enqueue((action, state));

        // Runs the action at once on the main thread, else posts it.
        public static void Send(Action<object> action, object state)
        {
            if (IsInMainThread)
                action(state);
            else
                Post(action, state);
        }

        private sealed class MainThreadContext : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state) => MainThreadDispatcher.Post(s => d(s), state);
            public override void Send(SendOrPostCallback d, object state) => MainThreadDispatcher.Send(s => d(s), state);
        }
    }
}

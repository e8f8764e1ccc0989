// Stand-in for UniRx (reactive extensions for Unity, not served by any registry). The work is handed to the
// System.Reactive package: subjects, operators and schedulers are Rx's; this file adds UniRx's names for them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reactive.Concurrency;
using System.Reactive.Subjects;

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

    public static class Scheduler
    {
        // Unity's main thread, whose time runs with the player loop's frames (unscaled).
        public static IScheduler MainThreadIgnoreTimeScale => MainThreadDispatcher.Scheduler;
    }

    // The player loop's frames: EveryUpdate and the main-thread schedulers advance with them.
    public static class MainThreadDispatcher
    {
        internal static readonly System.Reactive.Subjects.Subject<long> Updates = new System.Reactive.Subjects.Subject<long>();
        internal static readonly HistoricalScheduler Scheduler = new HistoricalScheduler();
        private static long _frame;

        static MainThreadDispatcher()
        {
            UnityEngine.GameObject.FrameUpdated += () =>
            {
                Scheduler.AdvanceBy(TimeSpan.FromSeconds(UnityEngine.Time.deltaTime));
                Updates.OnNext(_frame++);
            };
        }
    }
}

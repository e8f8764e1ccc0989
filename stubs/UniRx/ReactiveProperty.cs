// Stand-in for UniRx's ReactiveProperty and ReactiveCollection (UniRx, not served): a value or list whose changes are
// published through System.Reactive subjects. A subscriber to a property first gets its current value.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Rx = System.Reactive.Linq.Observable;
using RxSubject = System.Reactive.Subjects.Subject<int>;

namespace UniRx
{
    public interface IReadOnlyReactiveProperty<out T> : IObservable<T>
    {
        T Value { get; }
        bool HasValue { get; }
    }

    public interface IReactiveProperty<T> : IReadOnlyReactiveProperty<T>
    {
        new T Value { get; set; }
    }

    [Serializable]
    public class ReactiveProperty<T> : IReactiveProperty<T>, IDisposable
    {
        private readonly System.Reactive.Subjects.Subject<T> _changes = new System.Reactive.Subjects.Subject<T>();
        private T _value;

        public ReactiveProperty()
        {
        }

        public ReactiveProperty(T initialValue)
        {
            _value = initialValue;
        }

        public bool HasValue => true;

        public T Value
        {
            get => _value;
            set
            {
                if (EqualityComparer<T>.Default.Equals(_value, value))
                    return;
                SetValueAndForceNotify(value);
            }
        }

        public void SetValueAndForceNotify(T value)
        {
            _value = value;
            _changes.OnNext(value);
        }

        public IDisposable Subscribe(IObserver<T> observer)
        {
            observer.OnNext(_value);
            return _changes.Subscribe(observer);
        }

        public void Dispose() => _changes.OnCompleted();

        /// <summary>
        /// A null value prints as "null" here, where UniRx's ReactiveProperty prints "(null)".
        /// </summary>
        public override string ToString() => _value?.ToString() ?? "null";
    }

    [Serializable]
    public class BoolReactiveProperty : ReactiveProperty<bool>
    {
        public BoolReactiveProperty()
        {
        }

        public BoolReactiveProperty(bool initialValue) : base(initialValue)
        {
        }
    }

    public readonly struct CollectionAddEvent<T>
    {
        public CollectionAddEvent(int index, T value)
        {
            Index = index;
            Value = value;
        }

        public int Index { get; }
        public T Value { get; }
    }

    public readonly struct CollectionRemoveEvent<T>
    {
        public CollectionRemoveEvent(int index, T value)
        {
            Index = index;
            Value = value;
        }

        public int Index { get; }
        public T Value { get; }
    }

    public interface IReadOnlyReactiveCollection<T> : IEnumerable<T>
    {
        int Count { get; }
        T this[int index] { get; }
        IObservable<CollectionAddEvent<T>> ObserveAdd();
        IObservable<CollectionRemoveEvent<T>> ObserveRemove();
        IObservable<int> ObserveCountChanged(bool skipInitialValue = false);
        IObservable<Unit> ObserveReset();
    }

    public interface IReactiveCollection<T> : IList<T>, IReadOnlyReactiveCollection<T>
    {
        new int Count { get; }
        new T this[int index] { get; set; }
    }

    [Serializable]
    public class ReactiveCollection<T> : Collection<T>, IReactiveCollection<T>, IDisposable
    {
        [NonSerialized] private readonly System.Reactive.Subjects.Subject<CollectionAddEvent<T>> _add = new System.Reactive.Subjects.Subject<CollectionAddEvent<T>>();
        [NonSerialized] private readonly System.Reactive.Subjects.Subject<CollectionRemoveEvent<T>> _remove = new System.Reactive.Subjects.Subject<CollectionRemoveEvent<T>>();
        [NonSerialized] private readonly RxSubject _count = new RxSubject();
        [NonSerialized] private readonly System.Reactive.Subjects.Subject<Unit> _reset = new System.Reactive.Subjects.Subject<Unit>();

        public ReactiveCollection()
        {
        }

        public ReactiveCollection(IEnumerable<T> collection)
        {
            foreach (var item in collection)
                Items.Add(item);
        }

        /// <summary>
        /// Only insert, remove and clear publish events: setting an item through the indexer
        /// publishes nothing here, whereas UniRx's ReactiveCollection reports it through
        /// ObserveReplace.
        /// </summary>
        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            _add.OnNext(new CollectionAddEvent<T>(index, item));
            _count.OnNext(Count);
        }

        protected override void RemoveItem(int index)
        {
            var item = this[index];
            base.RemoveItem(index);
            _remove.OnNext(new CollectionRemoveEvent<T>(index, item));
            _count.OnNext(Count);
        }

        protected override void ClearItems()
        {
            var before = Count;
            base.ClearItems();
            _reset.OnNext(Unit.Default);
            if (before > 0)
                _count.OnNext(Count);
        }

        public IObservable<CollectionAddEvent<T>> ObserveAdd() => _add;
        public IObservable<CollectionRemoveEvent<T>> ObserveRemove() => _remove;
        public IObservable<Unit> ObserveReset() => _reset;

        public IObservable<int> ObserveCountChanged(bool skipInitialValue = false) =>
            skipInitialValue ? _count : Rx.Defer(() => Rx.StartWith(_count, System.Reactive.Concurrency.ImmediateScheduler.Instance, Count));

        public void Dispose()
        {
            _add.OnCompleted();
            _remove.OnCompleted();
            _count.OnCompleted();
            _reset.OnCompleted();
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using UniRx;

namespace RALVALOR.Core.Util.UniRx
{
    public static class ReactiveCollectionExtensions
    {
        // Emits what observeFunc emits for each item in the collection - the current ones and each added later -
        // until the item is removed from it.
        public static IObservable<TValue> Observe<T, TValue>(this IReactiveCollection<T> collection,
            Func<T, IObservable<TValue>> observeFunc)
        {
            var removed = collection.ObserveRemove().Select(remove => remove.Value);
            var reset = collection.ObserveReset();

            return collection.ObserveAdd()
                .Select(add => add.Value)
                .Merge(Observable.Return(Unit.Default).SelectMany(_ => collection.ToArray()))
                .SelectMany(item => observeFunc(item).TakeUntil(removed
                    .Where(value => EqualityComparer<T>.Default.Equals(value, item))
                    .AsUnitObservable()
                    .Merge(reset)));
        }
    }
}

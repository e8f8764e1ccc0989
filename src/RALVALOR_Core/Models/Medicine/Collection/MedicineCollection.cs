/*
 * Keeps, for one quadrant, the set of medicine types to collect and reports every Add or Remove
 * through OnChanged. The extension turns that event into an observable that first emits the
 * collection as it is, then emits it again after each change. ToDto snapshots the set for saving.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Util;
using UniRx;

namespace RALVALOR.Core.Models.Medicine.Collection
{
    public static class MedicineCollectionExtensions
    {
        public static IObservable<IMedicineCollection> OnChangedAsObservable(this IMedicineCollection collection)
        {
            // StartWith gives each new subscriber the collection at once, before any change. The
            // conversion adapts the argument-less event and always passes the same collection.
            return Observable.FromEvent<MedicineCollectionChangedHandler, IMedicineCollection>(
                    h => () => h(collection),
                    h => collection.OnChanged += h,
                    h => collection.OnChanged -= h)
                .StartWith(collection);
        }
    }

    public class MedicineCollection : IMedicineCollection
    {
        private readonly QuadrantId _quadrantId;
        private readonly ISet<MedicineType> _medicinesToCollect;

        /// <summary>
        /// Defaults to collecting every MedicineType value.
        /// </summary>
        public MedicineCollection(QuadrantId quadrantId) :
            this(quadrantId, Enums.GetValues<MedicineType>()){}

        public MedicineCollection(QuadrantId quadrantId, IEnumerable<MedicineType> medicinesToCollect)
        {
            _quadrantId = quadrantId;
            // ToHashSet copies the input and drops duplicates, so later changes to the caller's
            // sequence do not reach this collection.
            _medicinesToCollect = medicinesToCollect.ToHashSet();
        }

        public event MedicineCollectionChangedHandler OnChanged;

        public bool Contains(MedicineType type) => _medicinesToCollect.Contains(type);

        /// <summary>
        /// OnChanged fires even when the type was already present and the set did not change.
        /// </summary>
        public void Add(MedicineType type)
        {
            _medicinesToCollect.Add(type);
            OnChanged?.Invoke();
        }

        /// <summary>
        /// OnChanged likewise fires when the type was absent and nothing was removed.
        /// </summary>
        public void Remove(MedicineType type)
        {
            _medicinesToCollect.Remove(type);
            OnChanged?.Invoke();
        }

        public MedicineCollectionDto ToDto()
        {
            return new MedicineCollectionDto(_quadrantId, _medicinesToCollect);
        }
    }
}

/*
 * Base class for a single growable resource that one harvester at a time can reserve. The
 * reservation is just the nullable harvester id. BeginHarvesting sets it and raises the start
 * event, EndHarvesting clears it and raises the harvested event, and AbortHarvesting clears it
 * silently. Each call after BeginHarvesting must be End or Abort, otherwise
 * InvalidOperationException is thrown.
 */
using System;

namespace RALVALOR.Core.Models.Tiles.GrowingResources
{
    public abstract class GrowingResource<T> : IGrowingResource<T>
    {
        public event ResourceHarvestedHandler<IGrowingResource<T>> OnResourceHarvested;
        public event ResourceStartHarvestHandler<IGrowingResource<T>> OnResourceStartHarvest;
        public int Index { get; }

        public bool CanBeHarvested => !IsReserved;

        private bool IsReserved => _harvester != null;

        private int? _harvester;
        public int? Harvester => _harvester;

        protected GrowingResource(int index)
        {
            Index = index;
        }

        /// <summary>
        /// Returns false while unreserved, since comparing a null int? with an int yields false.
        /// </summary>
        public bool IsReservedBy(int harvester)
        {
            return _harvester == harvester;
        }

        public void BeginHarvesting(int harvester)
        {
            if (IsReserved) throw new InvalidOperationException($"Tree is already being chopped");

            _harvester = harvester;
            OnResourceStartHarvest?.Invoke(this);
        }

        public void EndHarvesting()
        {
            if (!IsReserved) throw new InvalidOperationException($"Tree is not being chopped");

            _harvester = null;
            OnResourceHarvested?.Invoke(this);
        }

        /// <summary>
        /// Unlike EndHarvesting, this raises no event, so listeners still treat the resource as
        /// present.
        /// </summary>
        public void AbortHarvesting()
        {
            if (!IsReserved) throw new InvalidOperationException($"Tree is not being chopped");

            _harvester = null;
        }
    }
}

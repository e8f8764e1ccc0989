/*
 * Runs timed resource deductions: each instance takes a per-tick amount from one resource in one
 * quadrant's account until it reports that it should be removed. New instances enter through
 * AddInstance, which stores each one both in a flat list for ticking and in a quadrant-to-type
 * lookup for queries, and raises OnChanged. Tick walks the flat list, deducts or collects finished
 * instances, and removes the collected ones after the loop. Save mirrors the live instances into
 * the repository, and Load rebuilds instances from whatever the repository already holds.
 */
using System.Collections.Generic;
using RALVALOR.Core.Models.Perks.Definitions;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Persistence;
using RALVALOR.Core.Time;
using RALVALOR.Core.Util;
using Zenject;

namespace RALVALOR.Core.Models.ResourceDeduction
{
    public class ResourceDeductionOverTimeService : IResourceDeductionOverTimeService, Time.ITickable, IPersistenceService
    {
        
        private readonly IResourceDeductionOverTimeRepository _repository;
        private readonly IResourceAccountService _resourceAccountService;
        private readonly ITickService _tickService;

        /// <summary>
        /// Each instance is held twice, here and in _instances. AddInstance and RemoveInstance must
        /// update both together, or queries and ticking will disagree.
        /// </summary>
        private readonly IDictionary<Quadrants.QuadrantId, IDictionary<ResourceType, IList<IResourceDeductionOverTime>>>
            _instancesLookup
                =
                new Dictionary<Quadrants.QuadrantId, IDictionary<ResourceType, IList<IResourceDeductionOverTime>>>();

        private readonly IList<IResourceDeductionOverTime> _instances = new List<IResourceDeductionOverTime>();

        [Inject]
        public ResourceDeductionOverTimeService(
            IResourceDeductionOverTimeRepository repository,
            IResourceAccountService resourceAccountService,
            ITickService tickService)
        {
            _repository = repository;
            _resourceAccountService = resourceAccountService;
            _tickService = tickService;
        }

        public event ResourceDeductionOverTimeChangedHandler OnChanged;

        /// <summary>
        /// Only an exact zero is skipped; a negative amount still creates an instance. The id is
        /// read, then the repository counter is advanced, and the current round becomes the
        /// creation tick.
        /// </summary>
        public void AddDeduction(ResourceDeductionReason reason, Quadrants.QuadrantId quadrantId, ResourceType resourceType, float totalDeduction, int deductionTimeInTicks)
        {
            if (totalDeduction == 0f)
            {
                return;
            }

            AddInstance(new ResourceDeductionOverTime(_repository.NextId++, reason, quadrantId, resourceType, totalDeduction, deductionTimeInTicks, _tickService.Tick.Round));
        }

        public void AddRelativeDeduction(ResourceDeductionReason reason, Quadrants.QuadrantId quadrantId, ResourceType resourceType,
            float fraction, int deductionTimeInTicks)
        {
            // The amount is a share of the account's balance at call time. For example, a balance
            // of 200 and a fraction of 0.25 give a deduction of 50. An empty balance gives 0,
            // which AddDeduction ignores.
            var amount = _resourceAccountService.GetAccount(quadrantId).Amount(resourceType) * fraction;
            AddDeduction(reason, quadrantId, resourceType, amount, deductionTimeInTicks);
        }

        /// <summary>
        /// An instance due for removal is not charged in the same round, because the removal check
        /// comes before the deduction check.
        /// </summary>
        public void Tick(Tick tick)
        {
            if (_instances.Count == 0)
            {
                return;
            }

            // Finished instances are collected and removed after the loop, because removing from
            // _instances during the foreach would break the enumeration. The list is created only
            // in rounds where something finishes.
            List<IResourceDeductionOverTime> toBeRemoved = null;

            foreach (var instance in _instances)
            {
                if (instance.ShouldBeRemoved(tick.Round))
                {
                    toBeRemoved ??= new List<IResourceDeductionOverTime>();
                    toBeRemoved.Add(instance);
                } else if (instance.ShouldDeduct(tick.Round))
                {
                    _resourceAccountService.GetAccount(instance.QuadrantId).RemoveUpTo(instance.ResourceType, instance.DeductionPerTick);
                }
            }

            toBeRemoved?.ForEach(RemoveInstance);
        }

        /// <summary>
        /// Returns the stored list itself when one exists, so callers see later additions and
        /// removals through it. An inner list that has been emptied stays in the lookup, and this
        /// method returns it rather than the empty fallback.
        /// </summary>
        public IList<IResourceDeductionOverTime> FindAll(Quadrants.QuadrantId quadrantId, ResourceType resourceType)
        {
            if (_instancesLookup.TryGetValue(quadrantId, out var lookupResourceTypeInstance) &&
                lookupResourceTypeInstance.TryGetValue(resourceType, out var lookupResourceTypeInstanceList))
            {
                return lookupResourceTypeInstanceList;
            }

            return Lists.Empty<IResourceDeductionOverTime>();
        }

        private void AddInstance(IResourceDeductionOverTime instance)
        {
            if (!_instancesLookup.ContainsKey(instance.QuadrantId))
            {
                _instancesLookup.Add(instance.QuadrantId, new Dictionary<ResourceType, IList<IResourceDeductionOverTime>>());
            }

            if (!_instancesLookup[instance.QuadrantId].ContainsKey(instance.ResourceType))
            {
                _instancesLookup[instance.QuadrantId].Add(instance.ResourceType, new List<IResourceDeductionOverTime>());
            }
            
            _instancesLookup[instance.QuadrantId][instance.ResourceType].Add(instance);
            _instances.Add(instance);
            
            OnChanged?.Invoke(instance.QuadrantId, instance.ResourceType);
        }

        private void RemoveInstance(IResourceDeductionOverTime instance)
        {
            // The indexers assume the instance was added through AddInstance. The only caller
            // passes instances taken from _instances, so the keys are present.
            _instancesLookup[instance.QuadrantId][instance.ResourceType].Remove(instance);
            _instances.Remove(instance);
            
            OnChanged?.Invoke(instance.QuadrantId, instance.ResourceType);
        }

        /// <summary>
        /// Clearing the repository first makes it hold exactly the live instances, with nothing
        /// left over from earlier saves.
        /// </summary>
        public void Save()
        {
            _repository.RemoveAll();
            foreach (var instance in _instances)
            {
                _repository.Save(instance.ToDto());
            }
        }

        /// <summary>
        /// Instances are appended to those already held, and OnChanged fires once per loaded
        /// instance. The repository must already be filled by its Read before this runs.
        /// </summary>
        public void Load()
        {
            _repository.FindAll().ForEach(dto => AddInstance(dto.ToModel()));
        }
    }
}

/*
 * Tracks the planned amount per resource type for one direction of a trade and enforces slot and
 * capacity limits on it. Each non-zero entry takes one resource slot. A slot holds up to
 * CapacityPerSlot, and each unit of a type costs that type's required capacity. Add and Remove
 * validate the request and then raise OnTradeResourcesChanged; the UpTo variants clamp the amount
 * first. Initialize must run before any capacity check.
 */
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using RALVALOR.Core.Balancings.TradeRoutes;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Util;
using UnityEngine;

namespace RALVALOR.Core.Models.TradeRoutes
{
    public class TradeResources : ITradeResources
    {
        private TradeResourcesBalancing _balancing;
        private TradeResourcesModifiers _modifiers;
        public event TradeResourcesChangedHandler OnTradeResourcesChanged;

        public IDictionary<ResourceType, int> Resources { get; } = new Dictionary<ResourceType, int>();

        public bool Any => Resources.Values.Any(count => count > 0);

        public void Initialize(TradeResourcesBalancing balancing, TradeResourcesModifiers modifiers)
        {
            _balancing = balancing;
            _modifiers = modifiers;
        }

        public TradeResources()
        {
            // A zero entry for each trade-route type defines which keys Add and Remove accept; the
            // copying constructors take the source's keys instead.
            Enums.GetValues<ResourceType>().Where(resource => resource.IsIncludedInTradeRoutes())
                .ForEach(resource => { Resources.Add(resource, 0); });
        }

        public TradeResources([NotNull] ITradeResources tradeResourcesToCopy)
        {
            tradeResourcesToCopy.Resources.ForEach(kvp => { Resources.Add(kvp.Key, kvp.Value); });
        }

        public TradeResources([NotNull] IDictionary<ResourceType, int> resources)
        {
            resources.ForEach(kvp => { Resources.Add(kvp.Key, kvp.Value); });
        }

        public void Add(ResourceType resourceType, int amount = 1)
        {
            if (!EnsureValidType(resourceType))
            {
                throw new System.ArgumentException(
                    $"Cannot add resource of type {resourceType} to trade resources as it is not tradeable"
                );
            }

            if (!CanAdd(resourceType, amount))
            {
                throw new System.ArgumentException(
                    $"Cannot add {amount} resource of type {resourceType} to trade resources as it would exceed the capacity or number of types"
                );
            }

            Resources[resourceType] += amount;
            OnTradeResourcesChanged?.Invoke(this);
        }

        public void AddUpTo(ResourceType resourceType, int amount)
        {
            // Example: capacity 100, required capacity 3, holding 10 gives floor((100 - 30) / 3) =
            // 23, so a request for 30 adds 23. A type with no slot yet still goes through Add,
            // which throws when no slot is free.
            var maxAmount = Mathf.Min(
                Mathf.FloorToInt(
                    (CapacityPerSlot - resourceType.GetRequiredCapacity() * Amount(resourceType)) /
                    resourceType.GetRequiredCapacity()
                ),
                amount
            );

            Add(resourceType, maxAmount);
        }

        public int Amount(ResourceType resourceType)
        {
            return Resources[resourceType];
        }

        public void Remove(ResourceType resourceType, int amount = 1)
        {
            if (!EnsureValidType(resourceType))
            {
                throw new System.ArgumentException(
                    $"Cannot remove resource of type {resourceType} from trade resources as it is not tradeable"
                );
            }

            if (!CanRemove(resourceType, amount))
            {
                throw new System.ArgumentException(
                    $"Cannot remove {amount} {resourceType} from trade resources as there are only {Resources[resourceType]} available"
                );
            }

            Resources[resourceType] -= amount;
            OnTradeResourcesChanged?.Invoke(this);
        }

        public void RemoveUpTo(ResourceType resourceType, int amount)
        {
            // Clamps to what is held, e.g. holding 5 and asking for 8 removes 5.
            Remove(resourceType, Mathf.Min(amount, Amount(resourceType)));
        }

        public bool CanAdd(ResourceType resourceType, int amount = 1)
        {
            var slotsUsed = 0;

            // A zero count frees its slot. If the type already has a slot, only that slot's
            // remaining room is checked, with no slot count. Otherwise a free slot and room for
            // the whole amount are both needed. Example: capacity 100, required 2, holding 30
            // gives 100 - 60 = 40, which allows amounts up to 20.
            foreach (var (key, value) in Resources)
            {
                if (value == 0) continue;
                slotsUsed++;

                if (key == resourceType)
                {
                    return CapacityPerSlot - key.GetRequiredCapacity() * value >= key.GetRequiredCapacity() * amount;
                }
            }

            if (slotsUsed >= NumberOfResourceSlots)
            {
                return false;
            }

            return CapacityPerSlot >= resourceType.GetRequiredCapacity() * amount;
        }

        public bool CanRemove(ResourceType resourceType, int amount = 1)
        {
            // Reads the dictionary directly, so a type with no entry throws KeyNotFoundException
            // rather than returning false.
            return Resources[resourceType] - amount >= 0;
        }

        private bool EnsureValidType(ResourceType resourceType)
        {
            return Resources.ContainsKey(resourceType);
        }

        /// <summary>
        /// Example: a base of 50 with multiplier 1.5 gives 75 per slot.
        /// </summary>
        private float CapacityPerSlot => _balancing.CapacityPerSlot * _modifiers.CapacityMultiplier;

        private float NumberOfResourceSlots => _balancing.NumberOfResourceSlots + _modifiers.NumberOfResourceSlotsOffset;
    }
}

/*
 * Keeps a float amount for every ResourceType within one shared capacity, where each unit of a
 * type uses GetRequiredCapacity() space, and optionally restricts which types may be added.
 * Amounts change through Add, Remove and their variants, and each change raises OnChanged with the
 * type and the signed change. Initialize raises it with the new amount instead. Capacity is read
 * from a function on every check, so it can follow outside state and be swapped with SetCapacity.
 * Bulk and transfer operations loop over all types and call the single-type methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Util;
using UnityEngine;

namespace RALVALOR.Core.Models.ResourceStorages
{
    public class ResourceStorage : IResourceStorage
    {
        /// <summary>
        /// Cached list of every enum value; all loops, totals and the initial amount map use it.
        /// </summary>
        private static readonly IList<ResourceType> ResourceTypes = Enums.GetValues<ResourceType>().ToList();
        private readonly IDictionary<ResourceType, float> _amounts;
        private readonly ISet<ResourceType> _allowedResourceTypes;

        private Func<float> _capacityFunc;
        public IDictionary<ResourceType, float> Amounts => _amounts;

        /// <summary>
        /// The default capacity is half of float.MaxValue with no type restriction.
        /// </summary>
        public ResourceStorage() : this(float.MaxValue / 2, new ResourceType[] { }) { }
        public ResourceStorage(float capacity) : this(() => capacity, new ResourceType[] { }) { }
        public ResourceStorage(Func<float> capacity) : this(capacity, new ResourceType[] { }) {}
        protected ResourceStorage(ICollection<ResourceType> types) : this(float.MaxValue / 2, types) { }
        protected ResourceStorage(float capacity, ICollection<ResourceType> types) : this(() => capacity, types) { }

        protected ResourceStorage(Func<float> capacityFunc, ICollection<ResourceType> types)
        {
            // An empty types collection gives an empty set, which EnsureType treats as allowing
            // every type.
            _allowedResourceTypes = new HashSet<ResourceType>(ResourceTypes.Where(t => types.Count > 0 && types.Contains(t)));
            // Every type is seeded with zero, so the indexer never misses a key.
            _amounts = ResourceTypes.ToDictionary(type => type, _ => 0.0f);
            _capacityFunc = capacityFunc;
        }

        public float Capacity => _capacityFunc.Invoke();

        public void SetCapacity(Func<float> capacityFunc)
        {
            _capacityFunc = capacityFunc;
        }

        public event ResourceChangedHandler OnChanged;
        /// <summary>
        /// Free space is converted into units of this type: with Capacity 100, TotalUnits 40 and a
        /// required capacity of 2, it gives 30.
        /// </summary>
        public float CapacityLeft(ResourceType type) => (Capacity - TotalUnits) / type.GetRequiredCapacity();
        public float FillRatio => TotalUnits / Capacity;
        /// <summary>
        /// Space in use is the weighted sum of all amounts, not a count of units.
        /// </summary>
        private float TotalUnits => ResourceTypes.Select(type => _amounts[type] * type.GetRequiredCapacity()).Sum();

        public float Amount(ResourceType type) => _amounts[type];

        public float RemoveAll(ResourceType type)
        {
            var removed = _amounts[type];
            _amounts[type] = 0.0f;
            // Raised even when the amount was already zero.
            OnChanged?.Invoke(type, -removed);

            return removed;
        }

        public void Add(ResourceType type, float amount)
        {
            // A negative amount throws; zero returns before the type check and without an event.
            if (amount < 0.0f)
                throw new ArgumentException("Amount " + amount + " of " + type + " to remove must be positive");
            if (amount == 0.0f)
                return;

            EnsureType(type);
            // The type check and the capacity check both run before anything changes, so a throw
            // leaves the storage untouched.
            if (amount > CapacityLeft(type))
                throw new ArgumentException("Not enough capacity for " + type + ": " + amount + " > " + CapacityLeft(type)
                                            + ": " + ToString());

            _amounts[type] += amount;
            OnChanged?.Invoke(type, amount);
        }

        /// <summary>
        /// Same as Add(type, amount) but doesn't add any amount over the storages capacity.
        /// Returns the spillover amount.
        /// </summary>
        public float AddAsMuchAsPossible(ResourceType type, float amount)
        {
            if (amount < 0.0f)
                throw new ArgumentException("Amount " + amount + " of " + type + " to remove must be positive");
            if (amount == 0.0f)
                return 0.0f;

            EnsureType(type);
            // With 5 units of room and an amount of 8, 5 are added and 3 are returned; when the
            // storage is full, the event still fires with 0.
            var amountToAdd = Mathf.Min(CapacityLeft(type), amount);
            var spillOver = amount - amountToAdd;

            _amounts[type] += amountToAdd;
            OnChanged?.Invoke(type, amountToAdd);

            return spillOver;
        }

        public void TransferAllTo(ResourceType type, IResourceStorage otherStorage)
        {
            // Only as much as the other storage reports it can hold is removed here and then added
            // there.
            otherStorage.Add(type, RemoveUpTo(type, otherStorage.CapacityLeft(type)));
        }

        public void TransferAllResourcesTo(IResourceStorage otherStorage)
        {
            foreach (var type in ResourceTypes)
            {
                TransferAllTo(type, otherStorage);
            }
        }

        public bool Has(ResourceType type, float amount)
        {
            // Zero counts as present for any type.
            if (amount == 0.0f)
                return true;

            return Amount(type) >= amount;
        }

        public bool HasAny(ResourceType type)
        {
            return Amount(type) > 0.0f;
        }

        public bool HasAtLeastOne(ResourceType type)
        {
            return Amount(type) >= 1.0f;
        }

        public bool HasAny()
        {
            return ResourceTypes.Any(t => _amounts[t] > 0.0f);
        }

        public bool HasAnyMaterials()
        {
            return HasAny(ResourceType.Wood) || HasAny(ResourceType.Stone);
        }

        public bool HasAnyMedicine()
        {
            return HasAny(ResourceType.YellowMedicine) || HasAny(ResourceType.RedMedicine) || HasAny(ResourceType.GreenMedicine);
        }

        public bool IsEmpty(ResourceType type)
        {
            return !HasAny(type);
        }

        public void Remove(ResourceType type, float amount)
        {
            if (amount < 0.0f)
                throw new ArgumentException("Amount " + amount + " of " + type + " to remove must be positive");
            if (amount == 0.0f)
                return;
            if (amount > Amount(type))
                throw new ArgumentException("Can not take out more of " + type + " than there is: " + amount + " > "
                                            + Amount(type));

            _amounts[type] -= amount;
            OnChanged?.Invoke(type, -amount);
        }

        public bool TryToAddOrTakeIfFull(ResourceType type, float amount, float maximumAmountToTake,
            out float result)
        {
            if (amount <= CapacityLeft(type))
            {
                Add(type, amount);
                result = 0;
                return true;
            }

            // When the amount does not fit, the stored amount is moved toward maximumAmountToTake
            // - amount. Example: amount 10, 4 units of room, 6 stored, maximum 15 gives min(6, 5)
            // = 5, so 5 are removed and result is 15. With maximum 7, the value is -3, so 3 are
            // added (or only the room left, if less), and result is 7.
            var amountToTake = Mathf.Min(Amount(type), maximumAmountToTake - amount);
            if (amountToTake < 0)
            {
                if (CapacityLeft(type) < -amountToTake)
                    Add(type, CapacityLeft(type));
                else
                    Add(type, -amountToTake);
            }
            else
            {
                Remove(type, amountToTake);
            }

            result = amountToTake + amount;
            return false;
        }

        public void Add(IResources resources)
        {
            foreach (var type in ResourceTypes)
            {
                // Adds one type at a time, so a throw on a later type leaves the earlier types
                // already added; CanAdd can check capacity beforehand.
                Add(type, resources.Amount(type));
            }
        }

        public void Remove(IResources resources)
        {
            foreach (var type in ResourceTypes)
            {
                Remove(type, resources.Amount(type));
            }
        }

        public bool CanAdd(IResources resources)
        {
            // Compares the weighted space of all incoming resources with the free space; it checks
            // capacity only, not the allowed types.
            var totalCapacityLeft = ResourceTypes.Sum(type => CalculateCapacity(resources, type));
            if (totalCapacityLeft > Capacity - TotalUnits)
                return false;
            return true;
        }

        public bool CanAdd(ResourceType type, float amount)
        {
            // Measures the request in space units, where CapacityLeft measures in units of the
            // type.
            return amount * type.GetRequiredCapacity() <= Capacity - TotalUnits;
        }

        public bool CanRemove(IResources resources)
        {
            // True only when every type's requested amount is available.
            return ResourceTypes.All(type => Has(resources, type));
        }

        private static float CalculateCapacity(IResources resources, ResourceType type)
        {
            return resources.Amount(type) * type.GetRequiredCapacity();
        }

        private bool Has(IResources resources, ResourceType type)
        {
            return Has(type, resources.Amount(type));
        }

        public float RemoveUpTo(ResourceType type, float maximumAmount)
        {
            // Clamps to the stored amount; a negative maximum makes Remove throw.
            var amountToRemove = Mathf.Min(Amount(type), maximumAmount);
            Remove(type, amountToRemove);
            return amountToRemove;
        }

        private void EnsureType(ResourceType type)
        {
            // An empty set means every type is allowed.
            if (_allowedResourceTypes.Count > 0 && !_allowedResourceTypes.Contains(type))
                throw new InvalidOperationException("Store must not contain any " + type);
        }

        public override string ToString()
        {
            // Lists only positive amounts, for example "Wood=3,Stone=2".
            return string.Join(",", ResourceTypes.Where(type => _amounts[type] > 0.0f).Select(type => type + "=" + _amounts[type]));
        }

        public ResourceStorageDto ToDto()
        {
            // Produces records for every type, zeros included, with no history.
            return new ResourceStorageDto(_amounts);
        }

        public void Initialize(ResourceType type, float amount)
        {
            EnsureType(type);
            _amounts[type] = amount;
            // Overwrites without capacity or sign checks, and the event receives the new amount
            // rather than a change.
            OnChanged?.Invoke(type, amount);
        }

        public IResources ToResources()
        {
            var result = new RALVALOR.Core.Models.Buildings.Resources();
            // Each With result replaces result, so the returned object carries every type's
            // amount.
            _amounts.ForEach((kvp) =>
            {
                var (key, value) = kvp;
                result = result.With(key, value);
            });
            return result;
        }
    }
}

/*
 * Declares the storage contract for resource amounts keyed by ResourceType. It covers queries,
 * adds, removals, transfers, capacity, and conversion to a DTO or to IResources. Amounts are
 * floats throughout, and OnChanged passes a type and a float value. Capacity is supplied as a
 * function through SetCapacity rather than as a number.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Models.Buildings;

namespace RALVALOR.Core.Models.ResourceStorages
{
    public delegate void ResourceChangedHandler(ResourceType type, float value);

    public interface IResourceStorage
    {
        event ResourceChangedHandler OnChanged;

        float CapacityLeft(ResourceType type);
        float FillRatio { get; }

        float Amount(ResourceType type);

        float RemoveAll(ResourceType type);

        void Add(ResourceType type, float amount);

        /// <summary>
        /// AddAsMuchAsPossible, RemoveAll and RemoveUpTo return a float, while Add and Remove
        /// return nothing; callers that need a resulting amount must use the returning variants.
        /// </summary>
        float AddAsMuchAsPossible(ResourceType type, float amount);

        void TransferAllTo(ResourceType type, IResourceStorage otherStorage);
        void TransferAllResourcesTo(IResourceStorage otherStorage);

        void Remove(ResourceType type, float amount);

        float RemoveUpTo(ResourceType type, float amount);

        bool Has(ResourceType type, float amount);

        bool HasAny(ResourceType type);
        bool HasAtLeastOne(ResourceType type);
        bool HasAny();
        bool HasAnyMaterials();
        bool HasAnyMedicine();

        bool IsEmpty(ResourceType type);

        /// <summary>
        /// Combines a bool outcome with an out float; C# requires the out value to be assigned on
        /// every normal return path.
        /// </summary>
        bool TryToAddOrTakeIfFull(ResourceType type, float amount, float maximumAmountToTake, out float result);

        /// <summary>
        /// These overloads take a whole IResources bundle instead of one type and one amount.
        /// </summary>
        void Add(IResources resources);
        void Remove(IResources resources);

        bool CanAdd(IResources resources);
        bool CanAdd(ResourceType type, float amount);

        bool CanRemove(IResources resources);
        
        float Capacity { get; }
        /// <summary>
        /// Takes a Func&lt;float&gt; rather than a number, so Capacity can change between reads
        /// without another call to SetCapacity.
        /// </summary>
        void SetCapacity(Func<float> capacityFunc);

        IDictionary<ResourceType, float> Amounts { get; }

        ResourceStorageDto ToDto();
        
        void Initialize(ResourceType type, float amount);

        IResources ToResources();
    }
}

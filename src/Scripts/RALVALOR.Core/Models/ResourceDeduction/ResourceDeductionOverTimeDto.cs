/*
 * Serializable save form of one timed resource deduction. It holds the same seven values the model
 * is built from. The full constructor copies them one to one, and ToModel turns them back into a
 * new model. The repository stores these DTOs, and the deduction service converts its live
 * instances to and from them when saving and loading.
 */
using System;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Persistence;
using UnityEngine;

namespace RALVALOR.Core.Models.ResourceDeduction
{
    /// <summary>
    /// Unity serializes only the private fields marked SerializeField here, so every value that
    /// must survive a save needs that attribute.
    /// </summary>
    [Serializable]
    public class ResourceDeductionOverTimeDto : IDto<int>
    {
        [SerializeField]
        private int id;
        [SerializeField]
        private ResourceDeductionReason reason;
        [SerializeField]
        private QuadrantId quadrantId;
        [SerializeField]
        private ResourceType resourceType;
        [SerializeField]
        private float amount;
        [SerializeField]
        private int deductionTimeInTicks;
        [SerializeField]
        private int createdAtTick;

        /// <summary>
        /// The empty constructor leaves every field at its default, for code that creates the
        /// object first and fills the fields afterwards.
        /// </summary>
        public ResourceDeductionOverTimeDto()
        {
        }

        public ResourceDeductionOverTimeDto(
            int id,
            ResourceDeductionReason reason,
            QuadrantId quadrantId, 
            ResourceType resourceType, 
            float amount, 
            int deductionTimeInTicks,
            int createdAtTick)
        {
            this.id = id;
            this.reason = reason;
            this.quadrantId = quadrantId;
            this.resourceType = resourceType;
            this.amount = amount;
            this.deductionTimeInTicks = deductionTimeInTicks;
            this.createdAtTick = createdAtTick;
        }
        
        public int Id => id;

        /// <summary>
        /// Builds a fresh model on each call, so changes to the returned model never flow back into
        /// this DTO.
        /// </summary>
        public IResourceDeductionOverTime ToModel()
        {
            return new ResourceDeductionOverTime(
                id,
                reason,
                quadrantId,
                resourceType,
                amount,
                deductionTimeInTicks,
                createdAtTick);
        }
    }
}

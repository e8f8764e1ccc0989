/*
 * Serializable pair of a quadrant id and that quadrant's storage snapshot; ResourceAccountService
 * builds one per storage when saving and reads the id and records back when loading, and the
 * repository is typed with QuadrantId as its key.
 */
using System;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Persistence;
using RALVALOR.Core.Serialization.Types;
using IDto = RALVALOR.Core.Persistence.IDto;
using UnityEngine;

namespace RALVALOR.Core.Models.ResourceStorages
{
    [Serializable]
    public class ResourceAccountDto : IDto<QuadrantId>
    {
        [SerializeField] private QuadrantId id;
        [SerializeField] private ResourceStorageDto resourceStorage;
        public ResourceAccountDto() { }

        public ResourceAccountDto(QuadrantId id, ResourceStorageDto resourceStorage)
        {
            this.id = id;
            this.resourceStorage = resourceStorage;
        }

        public QuadrantId Id => id;
        public ResourceStorageDto ResourceStorage => resourceStorage;
    }
}

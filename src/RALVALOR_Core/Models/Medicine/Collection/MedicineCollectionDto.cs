/*
 * Serializable snapshot of one quadrant's collected medicine types, keyed by its QuadrantId in the
 * repository.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Persistence;
using UnityEngine;

namespace RALVALOR.Core.Models.Medicine.Collection
{
    [Serializable]
    public class MedicineCollectionDto : IDto<QuadrantId>
    {
        [SerializeField] private QuadrantId id;
        [SerializeField] private List<MedicineType> medicineTypes;

        public MedicineCollectionDto()
        {
        }

        public MedicineCollectionDto(QuadrantId id, IEnumerable<MedicineType> medicineTypes)
        {
            this.id = id;
            // ToList copies the sequence, so the DTO does not follow later changes to the live
            // set.
            this.medicineTypes = medicineTypes.ToList();
        }

        public QuadrantId Id => id;
        public List<MedicineType> MedicineTypes => medicineTypes;
    }
}

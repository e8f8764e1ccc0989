/*
 * Serializable save record for one quadrant: its id plus one distribution snapshot for each
 * medicine colour, keyed by the id in the repository.
 */
using System;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Persistence;
using UnityEngine;

namespace RALVALOR.Core.Models.Medicine.Distribution
{
    [Serializable]
    public class MedicineDistributionsDto : IDto<QuadrantId>
    {
        [SerializeField] private QuadrantId id;
        [SerializeField] private MedicineDistributionDto green;
        [SerializeField] private MedicineDistributionDto yellow;
        [SerializeField] private MedicineDistributionDto red;

        public MedicineDistributionsDto(QuadrantId id, MedicineDistributionDto green,
            MedicineDistributionDto yellow, MedicineDistributionDto red)
        {
            this.green = green;
            this.yellow = yellow;
            this.red = red;
            this.id = id;
        }

        /// <summary>
        /// Leaves the id at its default and the three child snapshots null until a serializer fills
        /// them.
        /// </summary>
        public MedicineDistributionsDto()
        {
        }

        public QuadrantId Id => id;
        public MedicineDistributionDto Green => green;
        public MedicineDistributionDto Yellow => yellow;
        public MedicineDistributionDto Red => red;
    }
}

/*
 * Serializable save snapshot of a yellow medicine farm. It holds the base building fields, worker
 * ids and the yellow medicine amount in local storage.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Quadrants;
using UnityEngine;

namespace RALVALOR.Core.Models.Buildings.Types
{
    [System.Serializable]
    public class YellowMedicineFarmDto : BuildingDto
    {
        [SerializeField] private List<int> workers;
        /// <summary>
        /// Float, matching the amount returned by the storage.
        /// </summary>
        [SerializeField] private float yellowMedicine;

        public YellowMedicineFarmDto(
            int id,
            int[] center,
            QuadrantId quadrantId,
            bool active,
            int placedAtTick,
            IEnumerable<int> workers,
            float yellowMedicine
        ) : base(id, center, quadrantId, active, placedAtTick)
        {
            this.yellowMedicine = yellowMedicine;
            // ToList copies the ids. A null sequence throws.
            this.workers = workers.ToList();
        }

        /// <summary>
        /// Empty constructor for deserialization, leaving both fields unset.
        /// </summary>
        public YellowMedicineFarmDto()
        {
        }

        public List<int> Workers => workers;

        public float YellowMedicine => yellowMedicine;
    }
}

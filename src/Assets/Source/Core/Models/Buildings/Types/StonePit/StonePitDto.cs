/*
 * Serializable save snapshot of a stone pit. It holds the base building fields, worker ids and the
 * stone amount in its local storage.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Quadrants;
using UnityEngine;

namespace RALVALOR.Core.Models.Buildings.Types
{
    [System.Serializable]
    public class StonePitDto : BuildingDto
    {
        /// <summary>
        /// Float, matching the amount returned by the resource storage.
        /// </summary>
        [SerializeField] private float localStorageStone;
        [SerializeField] private List<int> workers;

        public StonePitDto(
            int id,
            int[] center,
            QuadrantId quadrantId,
            bool active,
            int placedAtTick,
            IEnumerable<int> workers,
            float localStorageStone
        ) : base(id, center, quadrantId, active, placedAtTick)
        {
            this.localStorageStone = localStorageStone;
            // ToList copies the ids. A null sequence throws.
            this.workers = workers.ToList();
        }

        /// <summary>
        /// Empty constructor for deserialization, leaving both fields unset.
        /// </summary>
        public StonePitDto()
        {
        }

        public List<int> Workers => workers;

        public float LocalStorageStone => localStorageStone;
    }
}

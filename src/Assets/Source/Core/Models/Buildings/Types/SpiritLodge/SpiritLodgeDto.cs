/*
 * Serializable save snapshot of a spirit lodge. It holds the base building fields and the ids of
 * its registered workers.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Quadrants;

namespace RALVALOR.Core.Models.Buildings.Types
{
    [System.Serializable]
    public class SpiritLodgeDto : BuildingDto
    {
        [UnityEngine.SerializeField] private List<int> workers;

        /// <summary>
        /// ToList copies the ids, so later registration changes do not affect the snapshot. A null
        /// sequence throws.
        /// </summary>
        public SpiritLodgeDto(
            int id,
            int[] center,
            QuadrantId quadrantId,
            bool active,
            int placedAtTick,
            IEnumerable<int> workers
        ) : base(id, center, quadrantId, active, placedAtTick) { this.workers = workers.ToList(); }

        /// <summary>
        /// Empty constructor for deserialization, leaving workers unset.
        /// </summary>
        public SpiritLodgeDto()
        {
        }

        public List<int> Workers => workers;
    }
}

/*
 * Serializable save snapshot of a tent. It holds the base building fields and the ids of the
 * agents in its beds.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Quadrants;

namespace RALVALOR.Core.Models.Buildings.Types
{
    [System.Serializable]
    public class TentDto : BuildingDto
    {
        [UnityEngine.SerializeField] private List<int> sleepers;

        public TentDto(
            int id,
            int[] center,
            QuadrantId quadrantId,
            bool active,
            int placedAtTick,
            IEnumerable<int> sleepers
        ) : base(id, center, quadrantId, active, placedAtTick) { this.sleepers = sleepers.ToList(); }

        /// <summary>
        /// Empty constructor for deserialization, leaving sleepers unset.
        /// </summary>
        public TentDto()
        {
        }

        public List<int> Sleepers => sleepers;
    }
}

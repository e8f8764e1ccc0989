/*
 * Serializable save snapshot of the fire building. It holds the base building fields plus the
 * light radius.
 */
using RALVALOR.Core.Models.Quadrants;
using UnityEngine;

namespace RALVALOR.Core.Models.Buildings.Types
{
    [System.Serializable]
    public class TheFireDto : BuildingDto
    {
        [SerializeField] private int lightRadius;

        public TheFireDto(
            int id,
            int[] center,
            QuadrantId quadrantId,
            bool active,
            int placedAtTick,
            int lightRadius
        ) : base(id, center, quadrantId, active, placedAtTick) => this.lightRadius = lightRadius;

        /// <summary>
        /// Empty constructor for deserialization, leaving lightRadius at 0.
        /// </summary>
        public TheFireDto() { }

        public int LightRadius => lightRadius;
    }
}

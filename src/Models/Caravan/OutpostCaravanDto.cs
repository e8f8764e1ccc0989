/*
 * Serializable snapshot of an outpost caravan, adding passenger ids and the destination quadrant
 * to the shared caravan fields.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.BehaviourTree;
using RALVALOR.Core.Models.Animals;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Pathfinding;
using UnityEngine;

namespace RALVALOR.Core.Models.Caravan
{
    [System.Serializable]
    public class OutpostCaravanDto : CaravanDto
    {
        /// <summary>
        /// Passengers are stored as agent ids, so loading has to resolve them back to agents.
        /// </summary>
        [SerializeField] private List<int> agents;
        public QuadrantId To => to;
        [SerializeField] private QuadrantId to;

        public OutpostCaravanDto(
            int id,
            ResourceStorageDto storage,
            IEnumerable<int> agents,
            int[] position,
            QuadrantId from,
            QuadrantId to,
            CaravanStatus status,
            MovementDto currentMovement,
            BehaviourStep currentBehaviourStep,
            OxDto ox
        ) : base(id, storage, position, from, status, currentMovement, currentBehaviourStep, ox)
        {
            // The ids are copied into a new list, so the snapshot does not depend on the passed
            // sequence.
            this.agents = agents.ToList();
            this.to = to;
        }

        public List<int> Agents => agents;

        /// <summary>
        /// Leaves agents and to unset for deserialization to fill.
        /// </summary>
        public OutpostCaravanDto()
        {
        }
    }
}

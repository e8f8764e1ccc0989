/*
 * Serializable snapshot of a trade caravan that adds the current trade to the shared caravan
 * fields; it keeps no agent list, because a trade caravan's agents come from its trade.
 */
using System.Linq;
using RALVALOR.Core.BehaviourTree;
using RALVALOR.Core.Models.Animals;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Models.TradeRoutes;
using RALVALOR.Core.Pathfinding;
using UnityEngine;

namespace RALVALOR.Core.Models.Caravan
{
    [System.Serializable]
    public class TradeCaravanDto : CaravanDto
    {
        [SerializeField] private TradeDto currentTrade;

        public TradeCaravanDto(
            int id,
            ResourceStorageDto storage,
            int[] position,
            QuadrantId from,
            TradeDto currentTrade,
            CaravanStatus status,
            MovementDto currentMovement,
            BehaviourStep currentBehaviourStep,
            OxDto ox
        ) : base(id, storage, position, from, status, currentMovement, currentBehaviourStep, ox)
        {
            this.currentTrade = currentTrade;
        }

        /// <summary>
        /// Leaves currentTrade unset for deserialization to fill.
        /// </summary>
        public TradeCaravanDto()
        {
        }
        
        public TradeDto CurrentTrade => currentTrade;
    }
}

/*
 * Serializable save snapshot of a shepherds gateway. It holds the base building fields plus worker
 * ids, gateway status, trip progress and remaining cooldown, which is what ShepherdsGateway.ToDto
 * writes and ShepherdsGateway.Load takes back.
 */
using System.Collections.Generic;
using RALVALOR.Core.Models.Quadrants;
using UnityEngine;

namespace RALVALOR.Core.Models.Buildings.Types
{
    [System.Serializable]
    public class ShepherdsGatewayDto : BuildingDto
    {
        [SerializeField] private List<int> workers;
        [SerializeField] private ShepherdsGatewayStatus status;
        [SerializeField] private int progress;
        [SerializeField] private int cooldown;

        /// <summary>
        /// Leaves every field unset, so a serializer can fill the private fields directly.
        /// </summary>
        public ShepherdsGatewayDto() { }

        public ShepherdsGatewayDto(
            int id,
            int[] center,
            QuadrantId quadrantId,
            bool active,
            int placedAtTick,
            IEnumerable<int> workers,
            ShepherdsGatewayStatus status,
            int progress,
            int cooldown
        ) : base(id, center, quadrantId, active, placedAtTick)
        {
            // The ids are copied into a new list, and a null sequence is stored as an empty list
            // instead of failing.
            this.workers = workers != null ? new List<int>(workers) : new List<int>();
            this.status = status;
            this.progress = progress;
            this.cooldown = cooldown;
        }

        public List<int> Workers => workers;

        public ShepherdsGatewayStatus Status => status;

        public int Progress => progress;

        public int Cooldown => cooldown;
    }
}

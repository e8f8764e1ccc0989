/*
 * Balancing for the spirit lodge building, adding serialized ritual timings and a task section to
 * the shared building balancing; both are created by field initializers and exposed read-only.
 */
using RALVALOR.Core.Balancings.Buildings.SpiritLodge.DailyConsumption;
using RALVALOR.Core.Models.Buildings;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Buildings.SpiritLodge
{
    [System.Serializable]
    public class SpiritLodgeBalancing : BuildingBalancing
    {
        [SerializeField] private RitualBalancing ritual = new();

        public RitualBalancing Ritual => ritual;

        [SerializeField] private SpiritLodgeTaskBalancing task = new();

        public SpiritLodgeTaskBalancing Task => task;
    }
}

/*
 * Balancing data for the medicine farm building: it adds a serialized task section to the shared
 * building balancing and exposes it read-only.
 */
using RALVALOR.Core.Models.Buildings;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Buildings.MedicineFarm
{
    [System.Serializable]
    public class MedicineFarmBalancing : BuildingBalancing
    {
        [SerializeField] private MedicineFarmTaskBalancing task = new();

        public MedicineFarmTaskBalancing Task => task;
    }
}

/*
 * Stone pit balancing that adds a serialized task balancing, created by its initializer, to the
 * shared building balancing.
 */
using UnityEngine;

namespace RALVALOR.Core.Balancings.Buildings.StonePit
{
    [System.Serializable]
    public class StonePitBalancing : BuildingBalancing
    {
        public StonePitTaskBalancing Task => task;

        [SerializeField]
        private StonePitTaskBalancing task = new StonePitTaskBalancing();
    }
}

using System;
using UnityEngine;

namespace RALVALOR.Core.Balancings.MedicineEffects
{
    [Serializable]
    public class MedicineDistributionBalancing
    {
        [SerializeField]
        private int consumptionIntervalInTicks = 480;

        // The offset matters for balancing as the first medicine consumption happens around this tick deterministically
        [SerializeField]
        private int firstConsumptionOffsetInTicks = 100;

        public int ConsumptionIntervalInTicks => consumptionIntervalInTicks;
        public int FirstConsumptionOffsetInTicks => firstConsumptionOffsetInTicks;
    }
}

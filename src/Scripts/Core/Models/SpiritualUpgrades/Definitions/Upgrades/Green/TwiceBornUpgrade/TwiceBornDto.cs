/*
 * Serializable save record for one pending rebirth: an agent id and the ticks left before that
 * agent reappears. The empty constructor lets Unity's serializer create the object and fill in its
 * fields.
 */
using System;
using RALVALOR.Core.Persistence;
using UnityEngine;

namespace RALVALOR.Core.Models.SpiritualUpgrades.Definitions.Upgrades.Green.TwiceBornUpgrade
{
    [Serializable]
    public class TwiceBornDto : IDto<int>
    {
        [SerializeField] private int id;

        [SerializeField] private int ticksUntilRebirth;
        
        public TwiceBornDto()
        {
            
        }
        public TwiceBornDto(int id, int ticksUntilRebirth)
        {
            this.id = id;
            this.ticksUntilRebirth = ticksUntilRebirth;
        }

        public int Id => id;
        public int TicksUntilRebirth => ticksUntilRebirth;
    }
}

using RALVALOR.Core.Persistence;
using UnityEngine;

namespace RALVALOR.Core.Models.Monument.Altar
{
    /// <summary>
    /// The Data of a monument altar
    /// </summary>
    [System.Serializable]
    public class MonumentAltarDto : IDto
    {
        [SerializeField] private int ticksUnderConstruction;
        [SerializeField] private int[] constructers;
        [SerializeField] private int agentPositionSeed;

        public MonumentAltarDto()
        {

        }

        public MonumentAltarDto(int ticksUnderConstruction, int[] constructers, int agentPositionSeed)
        {
            this.ticksUnderConstruction = ticksUnderConstruction;
            this.constructers = constructers;
            this.agentPositionSeed = agentPositionSeed;
        }

        /// <summary>
        /// The number of ticks the altar has been under construction
        /// </summary>
        public int TicksUnderConstruction => ticksUnderConstruction;

        /// <summary>
        /// The ids of the agents that are currently constructing the altar
        /// </summary>
        public int[] Constructers => constructers;

        /// <summary>
        /// The seed used to shuffle the agent positions around the altar
        /// </summary>
        public int AgentPositionSeed => agentPositionSeed;
    }
}

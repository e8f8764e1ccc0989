/*
 * Serializable record of a quadrant's exploration progress, keyed by QuadrantId.
 * SectorExplorationService stores its last explored sector index here, with -1 meaning none
 * explored.
 */
using System;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Persistence;
using UnityEngine;

namespace RALVALOR.Core.Models.Sectors
{
    [Serializable]
    public class SectorExplorationDto : IDto<QuadrantId>
    {
        [SerializeField] private QuadrantId id;
        [SerializeField] private int exploredIndex;

        public SectorExplorationDto()
        {
        }

        public SectorExplorationDto(QuadrantId id, int exploredIndex)
        {
            this.id = id;
            this.exploredIndex = exploredIndex;
        }

        public int ExploredIndex => exploredIndex;

        public QuadrantId Id => id;
    }
}

/*
 * Serializable record of one sector: its id, its center stored as an int array, and an explorer
 * value. SectorService treats an explorer of -1 as no reservation when loading.
 */
using System;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Persistence;
using UnityEngine;
using UnityEngine.Serialization;

namespace RALVALOR.Core.Models.Sectors
{
    [Serializable]
    public class SectorDto : IDto<SectorId>
    {
        [SerializeField] private SectorId id;
        [SerializeField] private int[] center;
        [SerializeField] private int explorer;

        public SectorDto(SectorId id, int[] center, int explorer)
        {
            this.id = id;
            this.center = center;
            this.explorer = explorer;
        }

        public SectorDto()
        {
        }

        public SectorId Id => id;
        public int[] Center => center;
        public int Explorer => explorer;
    }
}

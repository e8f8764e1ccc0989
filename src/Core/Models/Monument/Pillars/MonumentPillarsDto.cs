/*
 * Holds the saved state of all monument pillars: the progress carried toward the next pillar and
 * one MonumentPillarDto per placed pillar, as produced by MonumentPillars.ToDto. The list is kept
 * as passed in.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Persistence;
using UnityEngine;

namespace RALVALOR.Core.Models.Monument.Pillars
{
    [Serializable]
    public class MonumentPillarsDto : IDto
    {
        [SerializeField]
        private float deltaProgress;

        [SerializeField]
        private List<MonumentPillarDto> pillars;

        public float DeltaProgress => deltaProgress;

        public List<MonumentPillarDto> Pillars => pillars;

        public MonumentPillarsDto()
        {
        }

        public MonumentPillarsDto(float deltaProgress, List<MonumentPillarDto> pillars)
        {
            this.deltaProgress = deltaProgress;
            this.pillars = pillars;
        }
    }
}

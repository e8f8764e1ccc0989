/*
 * Holds one pillar in serializable form for saving: grid position as an int array, shape and
 * orientation. MonumentPillars builds these in ToDto and turns them back into pillars in
 * AddFromDto through Position.Of.
 */
using System;
using RALVALOR.Core.Persistence;
using UnityEngine;

namespace RALVALOR.Core.Models.Monument.Pillars
{
    [Serializable]
    public class MonumentPillarDto : IDto
    {
        [SerializeField]
        private int[] position;

        [SerializeField]
        private MonumentPillarShape shape;

        [SerializeField]
        private int orientation;

        public int[] Position => position;

        public MonumentPillarShape Shape => shape;

        public int Orientation => orientation;

        public MonumentPillarDto()
        {
        }

        public MonumentPillarDto(int[] position, MonumentPillarShape shape, int orientation)
        {
            this.position = position;
            this.shape = shape;
            this.orientation = orientation;
        }
    }
}

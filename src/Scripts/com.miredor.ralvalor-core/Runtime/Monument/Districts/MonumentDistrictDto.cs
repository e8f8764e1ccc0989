/*
 * Serializable snapshot of a monument district, written by MonumentDistrict.ToDto and read back by
 * MonumentDistrict.FromDto. It holds plain fields: the district type as id, the center as an int
 * array for Position.Of, the radius, the delivered total, construct and probability-calculator
 * snapshots, and agent ids.
 */
using System;
using RALVALOR.Core.Models.Monument.Districts.Constructs;
using RALVALOR.Core.Persistence;
using UnityEngine;

namespace RALVALOR.Core.Models.Monument.Districts
{
    [Serializable]
    public class MonumentDistrictDto : IDto<MonumentDistrictType>
    {
        /// <summary>
        /// The district type doubles as the id, and FromDto passes it back as the district type.
        /// </summary>
        [SerializeField] private MonumentDistrictType id;

        [SerializeField] private int[] center;
        [SerializeField] private int radius;

        [SerializeField] private float resourcesDelivered;

        [SerializeField] private MonumentDistrictConstructDto[] constructs;
        
        [SerializeField] private MonumentDistrictConstructProbabilityCalculatorDto constructProbabilityCalculator;

        /// <summary>
        /// May be null. FromDto then registers the resolved builder ids as workers.
        /// </summary>
        [SerializeField] private int[] workers;
        [SerializeField] private int[] builders;

        public MonumentDistrictDto()
        {
        }

        /// <summary>
        /// Builders come before workers in the parameters, the reverse of the field order, so
        /// swapped arguments silently swap the two lists.
        /// </summary>
        public MonumentDistrictDto(MonumentDistrictType id, int[] center, int radius, float resourcesDelivered,
            MonumentDistrictConstructDto[] constructs, MonumentDistrictConstructProbabilityCalculatorDto constructProbabilityCalculator, int[] builders, int[] workers)
        {
            this.id = id;
            this.center = center;
            this.radius = radius;
            this.resourcesDelivered = resourcesDelivered;
            this.constructs = constructs;
            this.constructProbabilityCalculator = constructProbabilityCalculator;
            this.builders = builders;
            this.workers = workers;
        }

        public MonumentDistrictType Id => id;
        public int[] Center => center;
        public int Radius => radius;
        public float ResourcesDelivered => resourcesDelivered;
        public MonumentDistrictConstructDto[] Constructs => constructs;
        public MonumentDistrictConstructProbabilityCalculatorDto ConstructProbabilityCalculator => constructProbabilityCalculator;
        public int[] Builders => builders;
        public int[] Workers => workers;
    }
}

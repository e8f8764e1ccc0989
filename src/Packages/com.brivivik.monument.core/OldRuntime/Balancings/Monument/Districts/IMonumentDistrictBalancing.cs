/*
 * Holds the tuning for one district: a radius range, progress and resource numbers, nested task
 * settings, and, for each construct shape category, a base probability and a probability increase.
 * The two lookup methods map the Small, Medium and Large categories onto their fields and throw
 * ArgumentOutOfRangeException for any other category value. MonumentBalancing keeps one instance
 * of this class per district type and hands it out through the IMonumentDistrictBalancing
 * interface.
 */
using System;
using RALVALOR.Core.Balancings.Monument.Districts.Task;
using RALVALOR.Core.Models.Monument.Districts.Constructs;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Monument.Districts
{
    [Serializable]
    public class MonumentDistrictBalancing : IMonumentDistrictBalancing
    {
        [Header("Size")]
        [SerializeField]
        private int minRadius = 4;

        [SerializeField]
        private int maxRadius = 6;

        [Header("Progress")]
        [SerializeField]
        private float maxResources = 1000;

        [SerializeField]
        private float deliveredResourcesForConstruct = 10;

        [SerializeField]
        private float progressIncrements = 0.05f;

        [SerializeField]
        private MonumentDistrictTaskBalancing taskBalancing = new();

        [Header("Probability")]
        [SerializeField]
        private float baseSmallConstructProbability = 0.7f;

        [SerializeField]
        private float baseMediumConstructProbability = 0.2f;

        [SerializeField]
        private float baseLargeConstructProbability = 0.1f;

        [SerializeField]
        private float smallConstructProbabilityIncrease = 0.05f;

        [SerializeField]
        private float mediumConstructProbabilityIncrease = 0.05f;

        [SerializeField]
        private float largeConstructProbabilityIncrease = 0.05f;

        public int MinRadius => minRadius;
        public int MaxRadius => maxRadius;
        public float MaxResources => maxResources;
        public float ProgressIncrements => progressIncrements;
        public MonumentDistrictTaskBalancing TaskBalancing => taskBalancing;
        public float DeliveredResourcesForConstruct => deliveredResourcesForConstruct;

        /// <summary>
        /// Example: with the defaults, GetConstructBaseProbability(Medium) returns 0.2 and
        /// GetConstructProbabilityIncrease(Medium) returns 0.05.
        /// </summary>
        public float GetConstructBaseProbability(MonumentDistrictConstructShapeCategory category) => category switch
        {
            MonumentDistrictConstructShapeCategory.Small => baseSmallConstructProbability,
            MonumentDistrictConstructShapeCategory.Medium => baseMediumConstructProbability,
            MonumentDistrictConstructShapeCategory.Large => baseLargeConstructProbability,
            _ => throw new ArgumentOutOfRangeException(nameof(category), category, null)
        };

        public float GetConstructProbabilityIncrease(MonumentDistrictConstructShapeCategory category) => category switch
        {
            MonumentDistrictConstructShapeCategory.Small => smallConstructProbabilityIncrease,
            MonumentDistrictConstructShapeCategory.Medium => mediumConstructProbabilityIncrease,
            MonumentDistrictConstructShapeCategory.Large => largeConstructProbabilityIncrease,
            _ => throw new ArgumentOutOfRangeException(nameof(category), category, null)
        };
    }
}

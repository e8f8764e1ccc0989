/*
 * Holds the top-level monument tuning: centre size, placement distances, scoring and sacrifice
 * timing, plus nested settings for pillars, altar, scaffolds and five districts. Every nested
 * object is created by its field initializer, so a new instance has no null sections before
 * serialized data is applied. District settings are reached only through GetDistrictBalancing,
 * which returns the instance matching a MonumentDistrictType. The two small classes at the end
 * hold the pillar counts and the scaffold settings returned by Pillars and Scaffolds.
 */
using System;
using RALVALOR.Core.Balancings.Monument.Altar;
using RALVALOR.Core.Balancings.Monument.Districts;
using RALVALOR.Core.Models.Monument.Districts;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Monument
{
    [Serializable]
    public class MonumentBalancing : IMonumentBalancing
    {
        [Header("Dimensions")]
        [SerializeField]
        private int centerRadius = 5;

        [Header("Placement")]
        [SerializeField]
        private int distanceFromFire = 15;

        [SerializeField]
        private int distanceFromStockpile = 13;

        [Header("Pillars")]
        [SerializeField]
        private MonumentPillarsBalancing pillars = new();

        [Header("Scoring")]
        [SerializeField]
        private int monumentTasksScore = 200;

        [Header("Sacrificing")]
        [SerializeField]
        private int sacrificeDurationInTicks = 40;

        [SerializeField]
        private int spiritualNeedIncreaseOnSacrifice = 1;

        [Header("Altar")]
        [SerializeField]
        private MonumentAltarBalancing altar = new();

        [Header("Scaffolds")]
        [SerializeField]
        private MonumentScaffoldsBalancing scaffolds = new();

        /// <summary>
        /// Defaults to 80 ticks; like the other tick values in this class it is a plain int with no
        /// bound enforced, so 0 or a negative value is passed on unchanged.
        /// </summary>
        [Header("Districts")]
        [SerializeField]
        private int changeActiveDistrictCooldownInTicks = 80;

        /// <summary>
        /// Each district type has its own instance, so editing one district's probabilities or
        /// radii leaves the other four untouched.
        /// </summary>
        [SerializeField]
        private MonumentDistrictBalancing woodDistrictBalancing = new();

        [SerializeField]
        private MonumentDistrictBalancing stoneDistrictBalancing = new();

        [SerializeField]
        private MonumentDistrictBalancing foodDistrictBalancing = new();

        [SerializeField]
        private MonumentDistrictBalancing copperDistrictBalancing = new();

        [SerializeField]
        private MonumentDistrictBalancing relicDistrictBalancing = new();

        public int DistanceFromFire => distanceFromFire;
        public int DistanceFromStockpile => distanceFromStockpile;
        public MonumentPillarsBalancing Pillars => pillars;
        public int CenterRadius => centerRadius;

        /// <summary>
        /// Example: MonumentDistrictType.Copper returns copperDistrictBalancing, and a value
        /// outside the five listed types throws ArgumentOutOfRangeException naming type. The return
        /// type is the interface, so callers see only what IMonumentDistrictBalancing declares.
        /// </summary>
        public IMonumentDistrictBalancing GetDistrictBalancing(MonumentDistrictType type) => type switch
        {
            MonumentDistrictType.Wood => woodDistrictBalancing,
            MonumentDistrictType.Stone => stoneDistrictBalancing,
            MonumentDistrictType.Food => foodDistrictBalancing,
            MonumentDistrictType.Copper => copperDistrictBalancing,
            MonumentDistrictType.Relic => relicDistrictBalancing,
            _ => throw new ArgumentOutOfRangeException(nameof(type), type, null)
        };
        public int ChangeActiveDistrictCooldownInTicks => changeActiveDistrictCooldownInTicks;

        public int SacrificeDurationInTicks => sacrificeDurationInTicks;

        public int SpiritualNeedIncreaseOnSacrifice => spiritualNeedIncreaseOnSacrifice;

        public int MonumentTasksScore => monumentTasksScore;

        public MonumentAltarBalancing Altar => altar;
        public MonumentScaffoldsBalancing Scaffolds => scaffolds;
    }

    /// <summary>
    /// Holds the pillar counts: 12 initial and 40 in total by default. The class stores the two
    /// numbers independently and does not compare them.
    /// </summary>
    [Serializable]
    public class MonumentPillarsBalancing
    {
        [Header("Initial pillars")]
        [SerializeField]
        private int initialCount = 12;

        [Header("Pillars to place")]
        [SerializeField]
        private int totalPillars = 40;

        public int InitialCount => initialCount;
        public int TotalPillars => totalPillars;
    }

    /// <summary>
    /// A single instance of this class serves the whole monument; it holds a per-district scaffold
    /// count (8 by default) and a progress fraction (0.1 by default).
    /// </summary>
    [Serializable]
    public class MonumentScaffoldsBalancing
    {
        [SerializeField]
        private int scaffoldCountPerDistrict = 8;

        // When 1 district is 100% done, then at which threshold should the scaffolds of other districts be completely built
        [SerializeField]
        private float districtProgressForAllScaffoldsPlaced = 0.1f;

        public int ScaffoldCountPerDistrict => scaffoldCountPerDistrict;
        public float DistrictProgressForAllScaffoldsPlaced => districtProgressForAllScaffoldsPlaced;
    }
}

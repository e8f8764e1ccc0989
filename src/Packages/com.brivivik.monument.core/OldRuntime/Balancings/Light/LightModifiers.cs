/*
 * Wraps one serialized sunlight offset so that every read of SunlightOffset passes the stored base
 * value to Calculate on a modifications object tied to the Sunlight tribe attribute. The result is
 * recomputed on each access rather than cached.
 */
using System;
using System.Linq.Expressions;
using RALVALOR.Core.Balancings.Attributes;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Models.Tribe;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Light
{
    [Serializable]
    public class LightModifiers
    {
        [SerializeField]
        private int sunlightOffset = 0;

        [Additive(ModificationEffectTrend.PositiveIsGood)]
        public int SunlightOffset => SunlightOffsetModifications.Calculate(sunlightOffset);

        /// <summary>
        /// Created once per instance; it receives the attribute type, the property's name and a
        /// selector that points back to SunlightOffset.
        /// </summary>
        public ISinglePropertyIntModifications SunlightOffsetModifications { get; } = new SinglePropertyIntModifications<LightModifiers>(TribeAttributeType.Sunlight, nameof(SunlightOffset), m => m.SunlightOffset);
    }
}

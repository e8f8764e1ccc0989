/*
 * Fixed modifiers for resources that can neither be modified nor grow: ResourceCountOffset always
 * returns 0, and every other member throws ArgumentException when read. It holds no state and is
 * not marked serializable, so the only member callers can read is the count offset.
 */
using System;
using System.Linq.Expressions;
using RALVALOR.Core.Balancings.Attributes;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Modifications.Modifiers;
using UnityEngine;

namespace RALVALOR.Core.Balancings.CountableResources
{
    public class NoGrowthCountableResourceModifiers : ICountableResourceModifiers
    {
        /// <summary>
        /// Each modifications getter throws, so code that tries to add modifications here fails at
        /// the point of access.
        /// </summary>
        public ISinglePropertyFloatModifications GrowthTimeMultiplierModifications =>
            throw new ArgumentException("Can not add modifications to " + nameof(NoGrowthCountableResourceModifiers));
        public ISinglePropertyIntModifications ResourceCountOffsetModifications =>
            throw new ArgumentException("Can not add modifications to " + nameof(NoGrowthCountableResourceModifiers));
        public IBoolModifications NoGrowthModifications =>
            throw new ArgumentException("Can not add modifications to " + nameof(NoGrowthCountableResourceModifiers));

        public int ResourceCountOffset => 0;
        public bool NoGrowth => throw new ArgumentException("Can not call " + nameof(NoGrowth) + " on " + nameof(NoGrowthCountableResourceModifiers));
        public float GrowthTimeMultiplier => throw new ArgumentException("Can not call " + nameof(GrowthTimeMultiplier) + " on " + nameof(NoGrowthCountableResourceModifiers));
    }
}

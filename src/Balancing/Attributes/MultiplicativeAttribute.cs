/*
 * Attribute that tags a property whose modifications combine multiplicatively, carrying the
 * good-direction trend.
 */
using System;
using RALVALOR.Core.Modifications;

namespace RALVALOR.Core.Balancings.Attributes
{
    public class MultiplicativeAttribute : Attribute
    {
        public ModificationEffectTrend ModificationEffectTrend { get; }
        
        /// <summary>
        /// `HerdModifiers` passes `NegativeIsGood` here; if the trend is omitted, `PositiveIsGood`
        /// is used.
        /// </summary>
        public MultiplicativeAttribute(ModificationEffectTrend modificationEffectTrend = ModificationEffectTrend.PositiveIsGood)
        {
            ModificationEffectTrend = modificationEffectTrend;
        }
    }
}

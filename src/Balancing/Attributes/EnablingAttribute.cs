/*
 * Attribute that marks a property as enabling-type and stores whether a positive or negative
 * modification is good.
 */
using System;
using RALVALOR.Core.Modifications;

namespace RALVALOR.Core.Balancings.Attributes
{
    public class EnablingAttribute : Attribute
    {
        public ModificationEffectTrend ModificationEffectTrend { get; }
        
        /// <summary>
        /// If the trend is omitted, `PositiveIsGood` is used.
        /// </summary>
        public EnablingAttribute(ModificationEffectTrend modificationEffectTrend = ModificationEffectTrend.PositiveIsGood)
        {
            ModificationEffectTrend = modificationEffectTrend;
        }
    }
}

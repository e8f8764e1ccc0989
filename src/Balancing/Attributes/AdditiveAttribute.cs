/*
 * Attribute that marks a modifiable property as additive and records which direction of change
 * counts as good.
 */
using System;
using RALVALOR.Core.Modifications;

namespace RALVALOR.Core.Balancings.Attributes
{
    public class AdditiveAttribute : Attribute
    {
        public ModificationEffectTrend ModificationEffectTrend { get; }
        
        /// <summary>
        /// Without an explicit `AttributeUsage`, C# defaults apply. It then defaults to
        /// `PositiveIsGood` when no trend is given.
        /// </summary>
        public AdditiveAttribute(ModificationEffectTrend modificationEffectTrend = ModificationEffectTrend.PositiveIsGood)
        {
            ModificationEffectTrend = modificationEffectTrend;
        }
    }
}

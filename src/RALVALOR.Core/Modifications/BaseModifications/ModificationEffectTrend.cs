namespace RALVALOR.Core.Modifications
{
    public enum ModificationEffectTrend
    {
        // The effect is positive if the value is positive
        PositiveIsGood,

        // The effect is positive if the value is negative
        NegativeIsGood,

        // The effect is neither good nor bad
        Neutral,

        // The effect is not shown to the player at all
        NotPlayerFacing,

        // The effect is always good
        AlwaysGood,

        // The effect is always bad
        AlwaysBad,
    }
} 

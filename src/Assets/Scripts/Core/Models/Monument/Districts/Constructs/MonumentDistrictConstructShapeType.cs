namespace RALVALOR.Core.Models.Monument.Districts.Constructs
{
    /// <summary>
    /// Declaration order must match a 2d matrix containing each shape ordered from left to right
    /// Determines the cost for the construct. Do not change the order of entries.
    /// </summary>
    public enum MonumentDistrictConstructShapeType
    {
        OneByOne,
        OneByTwo,
        OneByThree,
        OneByFive,
        OneBySeven,
        
        TwoByOne,
        
        L,
        J,
        
        SmallL,
        SmallT,
        SmallJ
    }
}

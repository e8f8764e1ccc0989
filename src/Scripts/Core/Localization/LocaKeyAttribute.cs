using System;

namespace RALVALOR.Core.Localization
{
    /// <summary>
    ///     Marks a string member whose value is a loca key, not a displayable text.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class LocaKeyAttribute : Attribute
    {
    }
}

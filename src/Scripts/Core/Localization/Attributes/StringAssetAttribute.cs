using System;

namespace RALVALOR.Core.Localization.Attributes
{
    /// <summary>
    ///     Marks an enum whose values are used as string assets.
    /// </summary>
    [AttributeUsage(AttributeTargets.Enum)]
    public class StringAssetAttribute : Attribute
    {
    }
}

using System;

namespace RALVALOR.Core.Util
{
    // Marks an enum whose values are saved by a DTO generated for it (a marker for the code generation).
    [AttributeUsage(AttributeTargets.Enum)]
    public class GenerateDtoForEnumAttribute : Attribute
    {
    }
}

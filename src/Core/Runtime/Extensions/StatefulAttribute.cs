using System;

namespace RALVALOR.Core.Util
{
    /// <summary>
    /// Use this attribute to mark members that have state, temporal state or buffered state and that
    /// need to be cleared when a match ends.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class StatefulAttribute : Attribute
    {
        
    }
}

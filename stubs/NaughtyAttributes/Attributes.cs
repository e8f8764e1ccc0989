// Stand-in for NaughtyAttributes (editor-only inspector attributes, not served): they only mark fields.
using System;

namespace NaughtyAttributes
{
    public enum EInfoBoxType
    {
        Normal,
        Warning,
        Error
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Method, AllowMultiple = true)]
    public class InfoBoxAttribute : Attribute
    {
        /// <summary>
        /// Text and type are dropped here; NaughtyAttributes keeps them so its inspector can draw
        /// the box.
        /// </summary>
        public InfoBoxAttribute(string text, EInfoBoxType type = EInfoBoxType.Normal)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Method)]
    public class ShowIfAttribute : Attribute
    {
        public ShowIfAttribute(string condition)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Method)]
    public class HideIfAttribute : Attribute
    {
        public HideIfAttribute(string condition)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class AllowNestingAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class ReadOnlyAttribute : Attribute
    {
    }
}

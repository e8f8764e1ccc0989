using System;

namespace RALVALOR.Core.Localization.Attributes
{
    /// <summary>
    ///     Names the loca keys that belong to an enum value.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class CorrespondingLocalizableKeyAttribute : Attribute
    {
        public CorrespondingLocalizableKeyAttribute(TableReferenceId tableReferenceId, params string[] keys)
        {
            TableReferenceId = tableReferenceId;
            Keys = keys;
        }

        public TableReferenceId TableReferenceId { get; }

        public string[] Keys { get; }
    }
}

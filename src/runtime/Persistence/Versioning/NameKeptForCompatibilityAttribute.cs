using System;

namespace RALVALOR.Core.Persistence.Versioning
{
    // Marks a saved field renamed in the version: save games from before it hold the field under its former name.
    [AttributeUsage(AttributeTargets.Field)]
    public class NameKeptForCompatibilityAttribute : Attribute
    {
        public NameKeptForCompatibilityAttribute(string formerName, VersionNumber version)
        {
            FormerName = formerName;
            Version = version;
        }

        public string FormerName { get; }

        public VersionNumber Version { get; }
    }
}

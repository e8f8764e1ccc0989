using System;

namespace RALVALOR.Core.Persistence.Versioning
{
    // Marks a saved field that save games older than the version lack (it reads as its default there).
    [AttributeUsage(AttributeTargets.Field)]
    public class IntroducedInAttribute : Attribute
    {
        public IntroducedInAttribute(VersionNumber version)
        {
            Version = version;
        }

        public VersionNumber Version { get; }
    }
}

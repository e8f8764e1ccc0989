/*
 * Carries a build's time, branch and commit hash, with flags derived from them and a replaceable
 * shared instance.
 */
using System;
using JetBrains.Annotations;

namespace RALVALOR.Core.BuildInfo
{
    [UsedImplicitly]
    public class BuildInfo
    {
        public BuildInfo(DateTime buildTime, string? branch, string? commitHash)
        {
            BuildTime = buildTime;
            Branch = branch;
            CommitHash = commitHash;
        }

        public DateTime BuildTime { get; }

        public string? Branch { get; }

        public bool HasBranch => !string.IsNullOrEmpty(Branch);

        /// <summary>
        /// Ordinal, case-sensitive match; a null Branch gives false, not an exception.
        /// </summary>
        [UsedImplicitly]
        public bool IsMasterBranch => "master".Equals(Branch);

        public string? CommitHash { get; }

        public bool HasCommitHash => !string.IsNullOrEmpty(CommitHash);

        /// <summary>
        /// Defaults to empty branch and hash, so both Has flags start false.
        /// </summary>
        [UsedImplicitly]
        public static BuildInfo Instance { get; set; } = new(DateTime.Now, string.Empty, string.Empty);
    }
}

/*
 * Describes a conflict between two factions as read-only data plus a ShouldProgress check that is
 * given an IInnerConflictEnvironment. IConflictDefinitions exposes a mutable list of such
 * definitions.
 */
using System.Collections.Generic;
using RALVALOR.Core.Models.Backgrounds;
using RALVALOR.Core.Models.Factions;

namespace RALVALOR.Core.Models.InnerConflict.Definitions
{
    public interface IConflictDefinition
    {
        InnerConflictType Type { get; }
        FactionType FirstFaction { get; }
        FactionType SecondFaction { get; }
        int Duration { get; }
        int Steps { get; }
        BackgroundId Background { get; }
        int FightingDurationInTicks { get; }

        /// <summary>
        /// The environment passed here offers only the green and yellow spiritual upgrade counts
        /// and a faction lookup, so a definition can base its answer on nothing else from the
        /// interface.
        /// </summary>
        bool ShouldProgress(IInnerConflictEnvironment environment);
    }

    public interface IConflictDefinitions
    {
        IList<IConflictDefinition> Definitions { get; }
    }
}

/*
 * Contract for one tickable inner conflict built from an IConflictDefinition. It exposes status,
 * step, progress and score, with one event for changes to each of them and OnEnded carrying an
 * InnerConflictResult. It also keeps a set of triggered event ids, which HasTriggeredEvent queries
 * and RegisterTriggeredEvent extends.
 */
using System.Collections.Generic;
using RALVALOR.Core.Models.Factions;
using RALVALOR.Core.Models.InnerConflict.Definitions;
using RALVALOR.Core.Models.Messages.Events.Definitions;
using RALVALOR.Core.Time;

namespace RALVALOR.Core.Models.InnerConflict
{
    public interface IInnerConflict : ITickable
    {
        event InnerConflictStatusChanged OnStatusChanged;
        event InnerConflictStepChanged OnStepChanged;
        event InnerConflictProgressChanged OnProgressChanged;
        event InnerConflictScoreChanged OnScoreChanged;
        event InnerConflictEnded OnEnded;
        IConflictDefinition Definition { get; }
        InnerConflictStatus Status { get; }
        int Step { get; }
        float Progress { get; }
        int Score { get; }
        void AddScore(FactionType factionType, int score);
        InnerConflictParticipants Participants { get; }
        /// <summary>
        /// Takes the same four values the getters expose plus the already triggered event ids, so
        /// the whole visible state can be set in one call.
        /// </summary>
        void Initialize(InnerConflictStatus status, int step, float progress, int score,
            IEnumerable<EventId> triggeredEvents);
        bool HasTriggeredEvent(EventId eventId);
        void RegisterTriggeredEvent(EventId eventId);
        int TicksLeft { get; }
        InnerConflictResult Result { get; }
        /// <summary>
        /// Progress and ProgressAsFraction are separate members, so a caller that needs a 0-to-1
        /// style value reads ProgressAsFraction rather than Progress.
        /// </summary>
        float ProgressAsFraction { get; }
        void ForceStart();
    }

    /// <summary>
    /// This is the argument type of IConflictDefinition.ShouldProgress.
    /// </summary>
    public interface IInnerConflictEnvironment
    {
        int GreenSpiritualUpgradeCount { get; }
        int YellowSpiritualUpgradeCount { get; }
        IFaction GetFaction(FactionType factionType);
    }
}

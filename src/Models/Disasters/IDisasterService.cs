/*
 * Tickable schedule view of disasters. It reports the current disaster and stage as Optionals,
 * lists scheduled start and end ticks as type–tick pairs, and answers point queries for a given
 * tick or round. Events announce when a disaster is triggered or ends, when its active state
 * changes and when its stage changes.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Time;
using RALVALOR.Core.Util;

namespace RALVALOR.Core.Models.Disasters
{
    public delegate void DisasterStateChangedHandler(DisasterType disasterType, bool active);

    public delegate void DisasterTriggeredHandler(IDisaster disaster);

    public delegate void DisasterEndedHandler(IDisaster disaster);

    public delegate void DisasterStageChangedHandler(IDisasterStage stage);

    public interface IDisasterService : ITickable
    {
        event DisasterTriggeredHandler OnDisasterTriggered;
        event DisasterEndedHandler OnDisasterEnded;
        event DisasterStateChangedHandler OnDisasterStateChangedHandler;
        event DisasterStageChangedHandler OnDisasterStageChangedHandler;

        Optional<DisasterType> CurrentDisaster { get; }
        Optional<IDisasterStage> CurrentStage { get; }

        IEnumerable<Tuple<DisasterType, int>> DisasterStartTicks { get; }
        IEnumerable<Tuple<DisasterType, int>> DisasterEndTicks { get; }

        Optional<DisasterType> GetDisasterAt(int round);
        bool DisasterEndsAt(DisasterType type, int tick);
        bool DisasterStartsAt(DisasterType type, int tick);
    }
}

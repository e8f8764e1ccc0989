/*
 * Runs one faction conflict as a state machine driven by Tick. Inactive and HeatingUp accumulate
 * heat, Ongoing counts ticks and derives the step from them, and Fighting counts ticks until
 * Resolved. Status, Step, Progress and Score each raise their change event only when the value
 * really changes, and OnEnded fires after End has set the result. Scores arrive from outside
 * through AddScore, and count only while ongoing. Initialize restores the fields ToDto saves;
 * since Result is not among them, it is recomputed for fighting or resolved conflicts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Balancings.InnerConflicts;
using RALVALOR.Core.Models.Factions;
using RALVALOR.Core.Models.InnerConflict.Definitions;
using RALVALOR.Core.Models.Messages.Events.Definitions;
using RALVALOR.Core.Time;
using UnityEngine;

namespace RALVALOR.Core.Models.InnerConflict
{
    /// <summary>
    ///     A conflict between two factions: it heats up while its definition's conditions hold (faster with bigger
    ///     factions and lower cohesion), then runs for the definition's duration in steps that each bring a scoring
    ///     event. A side that reaches the points to win makes the other fight before it is resolved; otherwise the
    ///     conflict ends in a draw.
    /// </summary>
    public class InnerConflict : IInnerConflict
    {
        /// <summary>
        /// Supplies the heating multiplier and offset read in HeatUp.
        /// </summary>
        private readonly Modifiers _modifiers;
        private readonly InnerConflictBalancing _balancing;
        /// <summary>
        /// Called on every heating tick, so cohesion is read fresh each time rather than fixed at
        /// construction.
        /// </summary>
        private readonly Func<float> _cohesionFunc;
        /// <summary>
        /// Passed to the definition, which decides whether heat may change this tick.
        /// </summary>
        private readonly IInnerConflictEnvironment _environment;
        /// <summary>
        /// A set, so registering the same event twice keeps one entry; it is saved and restored
        /// with the conflict.
        /// </summary>
        private readonly ISet<EventId> _triggeredEvents = new HashSet<EventId>();

        private InnerConflictStatus _status;
        private int _step;
        private float _progress;
        private int _score;

        public event InnerConflictStatusChanged OnStatusChanged;
        public event InnerConflictStepChanged OnStepChanged;
        public event InnerConflictProgressChanged OnProgressChanged;
        public event InnerConflictScoreChanged OnScoreChanged;
        public event InnerConflictEnded OnEnded;

        public IConflictDefinition Definition { get; }
        public InnerConflictParticipants Participants { get; }
        public InnerConflictResult Result { get; private set; }

        public InnerConflict(IConflictDefinition definition, Modifiers modifiers, InnerConflictParticipants participants,
            InnerConflictBalancing balancing, Func<float> cohesionFunc, IInnerConflictEnvironment environment)
        {
            Definition = definition;
            Participants = participants;
            _modifiers = modifiers;
            _balancing = balancing;
            _cohesionFunc = cohesionFunc;
            _environment = environment;
        }

        public InnerConflictStatus Status
        {
            get => _status;
            private set
            {
                if (_status == value) return;
                _status = value;
                OnStatusChanged?.Invoke(value);
            }
        }

        public int Step
        {
            get => _step;
            private set
            {
                if (_step == value) return;
                _step = value;
                OnStepChanged?.Invoke(value);
            }
        }

        // heating up: the heat towards the start; ongoing and fighting: the ticks passed in that phase
        public float Progress
        {
            get => _progress;
            private set
            {
                // A new value approximately equal to the old one is neither stored nor announced.
                if (Mathf.Approximately(_progress, value)) return;
                _progress = value;
                OnProgressChanged?.Invoke(value);
            }
        }

        // below zero the first participant leads, above zero the second
        public int Score
        {
            get => _score;
            private set
            {
                if (_score == value) return;
                _score = value;
                OnScoreChanged?.Invoke(value);
            }
        }

        /// <summary>
        /// Example: an ongoing conflict with Duration 10 and Progress 3.6 has 10 - 3 = 7 ticks
        /// left. Max keeps the result from going below zero once Progress passes the limit.
        /// </summary>
        public int TicksLeft => Status switch
        {
            InnerConflictStatus.Ongoing => Mathf.Max(0, Definition.Duration - Mathf.FloorToInt(Progress)),
            InnerConflictStatus.Fighting => Mathf.Max(0, Definition.FightingDurationInTicks - Mathf.FloorToInt(Progress)),
            _ => 0
        };

        /// <summary>
        /// While heating, the fraction is heat over the start threshold, e.g. 2.5 of 10 gives 0.25.
        /// Resolved reports 1.
        /// </summary>
        public float ProgressAsFraction => Status switch
        {
            InnerConflictStatus.Inactive or InnerConflictStatus.HeatingUp => Mathf.Clamp01(Progress / _balancing.ProgressForConflictStart),
            InnerConflictStatus.Ongoing => Mathf.Clamp01(Progress / Definition.Duration),
            InnerConflictStatus.Fighting => Mathf.Clamp01(Progress / Definition.FightingDurationInTicks),
            _ => 1f
        };

        public void Tick(Tick tick)
        {
            switch (Status)
            {
                case InnerConflictStatus.Inactive:
                case InnerConflictStatus.HeatingUp:
                    HeatUp();
                    break;
                case InnerConflictStatus.Ongoing:
                    Proceed();
                    break;
                case InnerConflictStatus.Fighting:
                    // End reset Progress to 0, so with a fighting duration of 3 the status turns
                    // Resolved on the third tick.
                    Progress++;
                    if (Progress >= Definition.FightingDurationInTicks) Status = InnerConflictStatus.Resolved;
                    break;
            }
        }

        /// <summary>
        /// The points are multiplied by the participants' direction for the faction, then the total
        /// is clamped to plus or minus PointsToWin. Example: with 10 to win and a direction of 1, a
        /// score of 8 plus 5 becomes 10.
        /// </summary>
        public void AddScore(FactionType factionType, int score)
        {
            if (Status != InnerConflictStatus.Ongoing) return;
            Score = Mathf.Clamp(Score + Participants.GetScoreDirection(factionType) * score, -_balancing.PointsToWin,
                _balancing.PointsToWin);
        }

        /// <summary>
        /// Score, step and progress are set before Status, and the result is computed before it, so
        /// status listeners already see the restored values. Each restored value that differs from
        /// the current one raises its change event.
        /// </summary>
        public void Initialize(InnerConflictStatus status, int step, float progress, int score,
            IEnumerable<EventId> triggeredEvents)
        {
            _triggeredEvents.Clear();
            // A null list leaves the conflict with no triggered events.
            triggeredEvents?.ToList().ForEach(eventId => _triggeredEvents.Add(eventId));
            Score = score;
            Step = step;
            Progress = progress;
            // For other statuses, Result is left as it was.
            if (status == InnerConflictStatus.Fighting || status == InnerConflictStatus.Resolved) Result = DetermineResult();
            Status = status;
        }

        public bool HasTriggeredEvent(EventId eventId) => _triggeredEvents.Contains(eventId);

        public void RegisterTriggeredEvent(EventId eventId) => _triggeredEvents.Add(eventId);

        /// <summary>
        /// Skips heating and starts at once; has no effect once the conflict is ongoing, fighting
        /// or resolved.
        /// </summary>
        public void ForceStart()
        {
            if (Status == InnerConflictStatus.Inactive || Status == InnerConflictStatus.HeatingUp) Start();
        }

        public InnerConflictDto ToDto() =>
            new InnerConflictDto(Definition.Type, Status, Step, Progress, Score, _triggeredEvents.ToList());

        /// <summary>
        /// Heat per day is (combined faction size × size factor − cohesion × cohesion factor) ×
        /// multiplier + offset, spread over the ticks of one day. Example: sizes 6 and 4, size
        /// factor 1, cohesion 2, cohesion factor 3, multiplier 1 and offset 0 give 10 − 6 = 4 per
        /// day.
        /// </summary>
        private void HeatUp()
        {
            // While the definition's conditions fail, heat neither grows nor decays and the status
            // stays as it is.
            if (!Definition.ShouldProgress(_environment)) return;

            var factionSize = Participants.First.Size + Participants.Second.Size;
            var progressPerDay = (factionSize * _balancing.FactionSizeFactor - _cohesionFunc() * _balancing.CohesionFactor)
                                 * _modifiers.InnerConflicts.ProgressMultiplier + _modifiers.InnerConflicts.ProgressOffset;
            // A negative rate cools the conflict, but Max keeps heat from going below zero.
            Progress = Mathf.Max(0f, Progress + progressPerDay / Time.Tick.TicksPerDay);

            if (Progress >= _balancing.ProgressForConflictStart)
            {
                Start();
                return;
            }

            // Cooling back to zero heat returns the conflict to Inactive.
            Status = Progress > 0 ? InnerConflictStatus.HeatingUp : InnerConflictStatus.Inactive;
        }

        /// <summary>
        /// Clears the counters before the status turns Ongoing, so Progress starts counting ticks
        /// from zero instead of carrying over heat.
        /// </summary>
        private void Start()
        {
            Progress = 0;
            Step = 0;
            Score = 0;
            Status = InnerConflictStatus.Ongoing;
        }

        /// <summary>
        /// The end check runs at the start of a tick, so reaching the last step or the winning
        /// points ends the conflict on the following tick. Step scales ticks to steps: with
        /// Duration 10 and 5 Steps, 4 ticks give step 4 × 5 / 10 = 2.
        /// </summary>
        private void Proceed()
        {
            // the last step's scoring event is answered before the conflict is decided
            if (Step >= Definition.Steps || Mathf.Abs(Score) >= _balancing.PointsToWin)
            {
                End();
                return;
            }

            Progress++;
            // Min caps the step at Steps even if Progress runs past Duration.
            Step = Mathf.Min(Definition.Steps, Mathf.FloorToInt(Progress * Definition.Steps / Definition.Duration));
        }

        /// <summary>
        /// Progress is reset so the fighting phase counts its own ticks from zero; a draw skips
        /// fighting and resolves at once.
        /// </summary>
        private void End()
        {
            Result = DetermineResult();
            Progress = 0;
            Status = Result.IsDraw ? InnerConflictStatus.Resolved : InnerConflictStatus.Fighting;
            OnEnded?.Invoke(Result);
        }

        /// <summary>
        /// A draw is any score whose absolute value is short of PointsToWin; the participants pick
        /// the winner and loser from the score.
        /// </summary>
        private InnerConflictResult DetermineResult() =>
            new InnerConflictResult(Mathf.Abs(Score) < _balancing.PointsToWin, Participants.DetermineWinner(Score),
                Participants.DetermineLoser(Score));
    }
}

/*
 * Tracks game time as an integer Round that advances one step per Increment call, plus
 * RoundWithFraction for smooth progress between steps. Day, hour and minute are derived from Round
 * using 480 ticks per day, 20 per hour and 3 minutes per tick. Speed is a 1-based level that
 * indexes Speeds, and its last level needs cheats. Pausing combines a player flag with a list of
 * forced-pause reasons: the player cannot pause or resume while any reason is held, and a forced
 * resume ends the pause only once no reasons remain and the player has not paused.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Util.Logging;
using UnityEngine;

namespace RALVALOR.Core.Time
{
    public class Tick
    {
        public event TimeChangedHandler OnTimeChanged;
        public event SpeedChangedHandler OnSpeedChanged;
        public event PausedHandler OnPaused;
        public event ResumedHandler OnResumed;
        public event ForcedPauseChangedHandler OnForcedPauseChanged;
        public event StateChangedHandler OnStateChanged;
        public event DayChangedHandler OnDayChanged;

        /// <summary>
        /// Derived values: TicksPerQuarterDay 120, TicksPerHour 20, TicksPerWeek 3360,
        /// TicksPerMonth 14400, TicksPerYear 172800.
        /// </summary>
        public const int TicksPerDay = 480;
        public const int TicksPerQuarterDay = TicksPerDay / 4;
        public const int TicksPerWeek = TicksPerDay * 7;
        public const int TicksPerMonth = TicksPerDay * 30;
        public const int TicksPerYear = TicksPerDay * 360;
        public const int TicksPerHour = TicksPerDay / 24;

        public const int StartOfDawnHour = 5;
        public const int StartOfDayHour = 7;
        public const int MiddleOfDayHour = 14;
        public const int StartOfSunsetHour = 21;
        public const int StartOfNightHour = 23;
        /// <summary>
        /// 3 × 120 = 360 ticks, which is 18 hours at 20 ticks per hour.
        /// </summary>
        public const int LengthOfDayInTicks = TicksPerQuarterDay * 3;

        public const int MinutesPerTick = 3; // 1 tick is 3 in-game minutes

        public const float StandardTickTime = 0.5f;

        /// <summary>
        /// SpeedLevel 1 to 4 maps to index 0 to 3 here, and to the same index in
        /// SpeedsRequiresCheats.
        /// </summary>
        public static readonly int[] Speeds = {1, 2, 4, 16};

        private static readonly bool[] SpeedsRequiresCheats = {false, false, false, true};

        /// <summary>
        /// Duplicate reasons are kept, and each ForceResume removes one occurrence, so a reason
        /// added twice needs two resumes.
        /// </summary>
        private readonly IList<ForcedPauseReason> _forcedPauseReasons = new List<ForcedPauseReason>();
        private bool _isPausedByPlayer;
        private int _startedAtRound;

        public Tick(int round)
        {
            // IsCompleted keeps its default of false until Initialize or CompleteTick runs.
            SpeedLevel = 1;
            Round = round;
            RoundWithFraction = round;
            _startedAtRound = round;
        }

        /// <summary>
        /// Unlike Increment, this always raises both the time and day events, so listeners can sync
        /// to a loaded round.
        /// </summary>
        public void Initialize(int round)
        {
            Round = round;
            RoundWithFraction = round;
            IsCompleted = true;
            _startedAtRound = round;
            MDC.Put(MDCKey.Tick, Round);

            OnTimeChanged?.Invoke(this);
            OnDayChanged?.Invoke();
        }

        public int Round { get; private set; }

        public bool IsPaused { get; private set; }

        /// <summary>
        /// At level 4 (speed 16) this is 0.5 / 16 = 0.03125 seconds per tick.
        /// </summary>
        public float TickTime => StandardTickTime / Speed;

        public float TimeScale => Speed;

        public int Days => ToDay(Round);

        public int Hours => ToHour(Round);

        public int Minutes => ToMinute(Round);

        /// <summary>
        /// At level 4, 3 &lt; 3 fails, so the top level cannot be raised.
        /// </summary>
        public bool CanIncreaseSpeedLevel => SpeedLevel - 1 < Speeds.Length - 1;

        /// <summary>
        /// SpeedLevel used as a 0-based index points at the next level's entry, so at level 3 it
        /// reads index 3, which is true.
        /// </summary>
        public bool NextSpeedLevelRequiresCheats => CanIncreaseSpeedLevel && SpeedsRequiresCheats[SpeedLevel];

        public bool CanDecreaseSpeedLevel => SpeedLevel - 1 > 0;

        /// <summary>
        /// SpeedLevel - 2 is the 0-based index of the level below the current one.
        /// </summary>
        public bool PreviousSpeedLevelRequiresCheats => CanDecreaseSpeedLevel && SpeedsRequiresCheats[SpeedLevel - 2];

        /// <summary>
        /// True only right after the first Increment following construction or Initialize with
        /// round r, when Round is r + 1.
        /// </summary>
        public bool IsFirstRound => _startedAtRound + 1 == Round;

        public bool CanSetSpeedLevel(int level)
        {
            return SpeedLevel != level && level - 1 >= 0 && level - 1 < Speeds.Length;
        }

        public float RoundWithFraction { get; private set; }

        public int SpeedLevel { get; private set; }

        public int Speed => Speeds[SpeedLevel - 1];

        public bool IsNthRound(int n)
        {
            return Round % n == 0;
        }

        /// <summary>
        /// Round 480 is the end of day 1, the same tick on which DayChanged becomes true, since
        /// ToDay(479) is 1 and ToDay(480) is 2.
        /// </summary>
        public bool IsEndOfDay => Round % TicksPerDay == 0;

        /// <summary>
        /// Adds deltaTime / 0.5 to the fraction and clamps it to [Round, Round + 1]; for example,
        /// deltaTime 0.25 at Round 10 moves 10.0 to 10.5, and it never overshoots into the next
        /// round.
        /// </summary>
        public void Increment(float deltaTime)
        {
            RoundWithFraction = Mathf.Clamp(RoundWithFraction + deltaTime / StandardTickTime, Round, Round + 1);
        }

        public bool IsCompleted { get; private set; }

        /// <summary>
        /// Marks the new tick as not completed until CompleteTick is called, and resets the
        /// fraction to the whole Round.
        /// </summary>
        public void Increment()
        {
            IsCompleted = false;
            Round += 1;
            RoundWithFraction = Round;

            if (TimeChanged)
                OnTimeChanged?.Invoke(this);
            if (DayChanged)
                OnDayChanged?.Invoke();

            MDC.Put(MDCKey.Tick, Round);
        }

        public void CompleteTick()
        {
            IsCompleted = true;
        }

        public void IncreaseSpeedLevel()
        {
            if (!CanIncreaseSpeedLevel || NextSpeedLevelRequiresCheats && !GameSettings.CheatsEnabled) return;
            SpeedLevel += 1;
            OnSpeedChanged?.Invoke(this);
        }

        public void DecreaseSpeedLevel()
        {
            if (!CanDecreaseSpeedLevel) return;
            SpeedLevel -= 1;
            OnSpeedChanged?.Invoke(this);
        }

        public void SetSpeedLevel(int speed)
        {
            if (speed - 1 < 0 || speed - 1 >= Speeds.Length || SpeedLevel == speed) return;
            if (SpeedsRequiresCheats[speed - 1] && !GameSettings.CheatsEnabled) return;
            SpeedLevel = speed;
            OnSpeedChanged?.Invoke(this);
        }

        /// <summary>
        /// An existing pause only raises OnForcedPauseChanged; _isPausedByPlayer stays unchanged,
        /// so a later forced resume still respects a player pause.
        /// </summary>
        public void ForcePause(ForcedPauseReason reason)
        {
            _forcedPauseReasons.Add(reason);
            
            if (IsPaused)
                OnForcedPauseChanged?.Invoke(this);

            else
            {
                IsPaused = true;
                OnPaused?.Invoke(this);
                OnStateChanged?.Invoke(IsPaused);
            }
        }

        /// <summary>
        /// If the player paused or other reasons remain, the game stays paused and only
        /// OnForcedPauseChanged fires; it also fires when the game was not paused at all.
        /// </summary>
        public void ForceResume(ForcedPauseReason reason)
        {
            _forcedPauseReasons.Remove(reason);

            if (IsPaused && !IsForcedPaused && !_isPausedByPlayer)
            {
                IsPaused = false;
                OnResumed?.Invoke(this);
                OnStateChanged?.Invoke(IsPaused);
            }
            else
                OnForcedPauseChanged?.Invoke(this);
        }

        public void Pause()
        {
            if (!CanPause) return;
            IsPaused = true;
            _isPausedByPlayer = true;
            OnPaused?.Invoke(this);
            OnStateChanged?.Invoke(IsPaused);
        }

        public bool CanPause => !IsForcedPaused && !IsPaused;

        public void Resume()
        {
            if (!CanResume) return;
            IsPaused = false;
            _isPausedByPlayer = false;
            OnResumed?.Invoke(this);
            OnStateChanged?.Invoke(IsPaused);
        }

        public bool CanResume => !IsForcedPaused && IsPaused;

        public void PauseOrResume()
        {
            if (IsPaused)
                Resume();
            else
                Pause();
        }

        public bool CanPauseOrResume => CanPause || CanResume;

        private bool IsForcedPaused => _forcedPauseReasons.Count > 0;

        /// <summary>
        /// Reports the most recently added reason that is still held.
        /// </summary>
        public ForcedPauseReason? ForcedPauseReason =>
            IsForcedPaused ? _forcedPauseReasons.Last() : (ForcedPauseReason?) null;

        private bool TimeChanged => Round == 1
                                    || ToMinute(Round - 1) != ToMinute(Round)
                                    || ToHour(Round - 1) != ToHour(Round)
                                    || DayChanged;

        /// <summary>
        /// At Round 0 this compares ToDay(-1) = 0 with ToDay(0) = 1, so it is true.
        /// </summary>
        private bool DayChanged => ToDay(Round - 1) != ToDay(Round);

        public static int ToDay(int round)
        {
            // Days are 1-based: rounds 0 to 479 give day 1, and round 480 gives day 2.
            return (int) Mathf.Floor((float) round / TicksPerDay) + 1;
        }

        private static int ToMinute(int round)
        {
            // Round 45 gives 45 % 20 = 5, times 3, which is minute 15; with 3-minute ticks this
            // value changes on every tick.
            return (int) Mathf.Floor((float) (round % TicksPerHour * MinutesPerTick));
        }

        private static int ToHour(int round)
        {
            // Round 45 gives (45 % 480) / 20 = 2.25, which floors to hour 2.
            return (int) Mathf.Floor(round % TicksPerDay / (float) TicksPerHour);
        }

        public TickDto ToDto()
        {
            return new TickDto(Round);
        }

        /// <summary>
        /// The delegate holds the Tick itself, so each call reads the current Round rather than the
        /// value at conversion.
        /// </summary>
        public static implicit operator Func<int>(Tick tick)
        {
            return () => tick.Round;
        }
    }
}

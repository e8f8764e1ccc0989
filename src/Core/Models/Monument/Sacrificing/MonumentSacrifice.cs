/*
 * Runs one sacrifice cycle at the monument. A victim is drawn at random from a supplied agent
 * source, skipping agents that have disappeared, and the cycle then moves through Waiting,
 * MovingSacrificeToAltar and InProgress. Callers must call PickRandomVictim, then
 * TakeVictimToAltar, then StartSacrifice, and each later step throws if the state is wrong. Once
 * InProgress, ticks are counted until the victim disappears with the SacrificedInMonument reason.
 * If the victim disappears for any other reason first, a new victim is picked. State, victim id
 * and elapsed ticks round-trip through a serializable DTO, and extension methods expose the three
 * events as UniRx observables.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Monument.Districts;
using RALVALOR.Core.Persistence;
using RALVALOR.Core.Time;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.Logging;
using RALVALOR.Core.Util.Randomness;
using RALVALOR.Core.Util.UniRx;
using UniRx;
using UnityEngine;
using Logger = RALVALOR.Core.Util.Logging.Logger;

namespace RALVALOR.Core.Models.Monument.Sacrificing
{
    /// <summary>
    /// Each method adapts a parameterless event to an IObservable of Unit, adding the handler on
    /// subscribe and removing it on dispose.
    /// </summary>
    public static class MonumentSacrificeExtensions
    {
        public static IObservable<Unit> OnVictimChosenAsObservable(this IMonumentSacrifice sacrifice)
        {
            return Observable.FromEvent<VictimChosenHandler, Unit>(
                handler => () => handler.Invoke(Unit.Default),
                handler => sacrifice.OnVictimChosen += handler,
                handler => sacrifice.OnVictimChosen -= handler);
        }

        public static IObservable<Unit> OnSacrificeStartedAsObservable(this IMonumentSacrifice sacrifice)
        {
            return Observable.FromEvent<SacrificeStartedHandler, Unit>(
                handler => () => handler.Invoke(Unit.Default),
                handler => sacrifice.OnSacrificeStarted += handler,
                handler => sacrifice.OnSacrificeStarted -= handler);
        }

        public static IObservable<Unit> OnVictimSacrificedAsObservable(this IMonumentSacrifice sacrifice)
        {
            return Observable.FromEvent<VictimSacrificedHandler, Unit>(
                handler => () => handler.Invoke(Unit.Default),
                handler => sacrifice.OnVictimSacrificed += handler,
                handler => sacrifice.OnVictimSacrificed -= handler);
        }
    }

    public class MonumentSacrifice : IMonumentSacrifice, ITickable
    {
        private static readonly Logger Logger = LoggerFactory.GetLogger(typeof(MonumentSacrifice));

        /// <summary>
        /// Completion fires once elapsed ticks reach this value, so a duration of 3 completes on
        /// the third InProgress tick, and zero or less completes on the first.
        /// </summary>
        private readonly int _sacrificeDurationInTicks;
        /// <summary>
        /// Called again on every pick, so each choice sees the current agent set rather than a
        /// snapshot.
        /// </summary>
        private readonly Func<IEnumerable<Agent>> _notInsaneAgentsFunc;

        /// <summary>
        /// Reset to 0 both when a victim is set and when a sacrifice completes, so a new cycle
        /// always counts from zero.
        /// </summary>
        private int _elapsedSacrificeTicks;

        public MonumentSacrificeState State { get; private set; }
        public Agent Victim { get; private set; }

        public event VictimChosenHandler OnVictimChosen;
        public event SacrificeStartedHandler OnSacrificeStarted;
        public event VictimSacrificedHandler OnVictimSacrificed;

        public MonumentSacrifice(int sacrificeDurationInTicks, Func<IEnumerable<Agent>> notInsaneAgentsFunc)
        {
            _sacrificeDurationInTicks = sacrificeDurationInTicks;
            _notInsaneAgentsFunc = notInsaneAgentsFunc;
        }

        public void Tick(Tick tick)
        {
            // Ticks in every other state are ignored, so time spent waiting or moving to the altar
            // does not count toward the duration.
            if (State == MonumentSacrificeState.InProgress)
            {
                _elapsedSacrificeTicks++;
                if (_elapsedSacrificeTicks >= _sacrificeDurationInTicks)
                {
                    CompleteSacrifice();
                }
            }
        }

        public MonumentSacrificeDto ToDto()
        {
            return new MonumentSacrificeDto(
                State,
                Victim?.Id ?? -1,
                _elapsedSacrificeTicks);
        }

        public void InitializeFromDto(MonumentSacrificeDto dto, Func<int, Agent> agentResolver)
        {
            _elapsedSacrificeTicks = dto.ElapsedSacrificeTicks;
            State = dto.State;
            Victim = dto.VictimId == -1 ? null : agentResolver(dto.VictimId);

            // The disappearance watch is not part of the DTO, so restoring a victim sets it up
            // again, the same way SetVictim does.
            if (Victim != null)
            {
                var agent = Victim;
                agent
                    .OnDisappearedAsObservable()
                    .Where(tuple => tuple.Item2 != DisappearingReason.SacrificedInMonument)
                    .TakeWhile(_ => IsVictim(agent.Id))
                    .Subscribe(_ => PickRandomVictim())
                    .AddToScene();
            }
        }

        public bool IsVictim(int agentId)
        {
            if (Victim == null)
            {
                return false;
            }

            return agentId == Victim.Id;
        }

        public void PickRandomVictim()
        {
            // SetVictim handles a null result by dropping back to the None state.
            var sacrifice = _notInsaneAgentsFunc().Where(agent => !agent.IsDisappeared).TakeRandomOne();

            SetVictim(sacrifice);
        }

        public void TakeVictimToAltar()
        {
            // Waiting is only entered through SetVictim with a non-null victim, so this guard also
            // ensures a victim exists.
            if (State != MonumentSacrificeState.Waiting)
            {
                throw new InvalidOperationException("Sacrifice is not waiting");
            }

            State = MonumentSacrificeState.MovingSacrificeToAltar;
        }

        public void StartSacrifice()
        {
            if (State != MonumentSacrificeState.MovingSacrificeToAltar)
            {
                throw new InvalidOperationException("Sacrifice is not moving to altar");
            }

            State = MonumentSacrificeState.InProgress;
            
            OnSacrificeStarted?.Invoke();
        }

        private void SetVictim(Agent agent)
        {
            Victim = agent;
            _elapsedSacrificeTicks = 0;

            // With no victim, no event is raised and no watch is set up.
            if (Victim == null)
            {
                Logger.LogDebug("No sane agents to sacrifice");
                State = MonumentSacrificeState.None;
                return;
            }

            State = MonumentSacrificeState.Waiting;
            OnVictimChosen?.Invoke();

            // SacrificedInMonument is filtered out so that a completed sacrifice does not trigger
            // a re-pick. TakeWhile ends the watch at the first event after this agent stops being
            // the victim. Any other disappearance of the current victim picks a replacement, which
            // resets the state to Waiting.
            Victim
                .OnDisappearedAsObservable()
                .Where(tuple => tuple.Item2 != DisappearingReason.SacrificedInMonument)
                .TakeWhile(_ => IsVictim(agent.Id))
                .Subscribe(_ => PickRandomVictim())
                .AddToScene();

            Logger.LogInfo($"Agent {agent.Id} is now a sacrifice");
        }

        private void CompleteSacrifice()
        {
            _elapsedSacrificeTicks = 0;
            // Disappear runs before Victim is cleared, and its SacrificedInMonument reason is
            // filtered out by the watch, so no replacement is picked. OnVictimSacrificed is raised
            // last, so its handlers already see State None and a null Victim.
            Victim.Disappear(DisappearingReason.SacrificedInMonument);
            Victim = null;
            State = MonumentSacrificeState.None;

            OnVictimSacrificed?.Invoke();
        }
    }


    /// <summary>
    /// The fields are private but marked SerializeField so Unity's serializer stores them. The
    /// empty constructor leaves them at their defaults.
    /// </summary>
    [Serializable]
    public class MonumentSacrificeDto : IDto
    {
        [SerializeField]
        private MonumentSacrificeState state;

        [SerializeField]
        private int victimId;

        [SerializeField]
        private int elapsedSacrificeTicks;

        public MonumentSacrificeState State => state;

        public int VictimId => victimId;

        public int ElapsedSacrificeTicks => elapsedSacrificeTicks;

        public MonumentSacrificeDto()
        {
        }

        public MonumentSacrificeDto(MonumentSacrificeState state, int victimId, int elapsedSacrificeTicks)
        {
            this.state = state;
            this.victimId = victimId;
            this.elapsedSacrificeTicks = elapsedSacrificeTicks;
        }
    }
}

/*
 * Tracks an altar's construction and the standing spots around its hole. Progress counts one per
 * tick while at least one constructer is registered. When it reaches the threshold, the altar is
 * marked built, OnAltarBuilt fires and every constructer is dropped. A constructer also drops out
 * when its behaviour changes away from BuildAltar or it disappears. Geometry comes from the hole
 * center and radius, and the ring of agent spots is shuffled by a seed that ToDto saves along with
 * progress and constructer ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.BehaviourTree;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Time;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.Logging;
using RALVALOR.Core.Util.UniRx;
using UniRx;

namespace RALVALOR.Core.Models.Monument.Altar
{
    /// <summary>
    /// Extensions for <see cref="IMonumentAltar"/>
    /// </summary>
    public static class MonumentAltarExtensions
    {
        /// <summary>
        /// Each raise of OnAltarBuilt is pushed as Unit.Default; subscribing attaches the handler
        /// and disposing the subscription detaches it.
        /// </summary>
        public static IObservable<Unit> OnAltarBuiltAsObservable(this IMonumentAltar altar)
        {
            return Observable.FromEvent<AltarBuiltHandler, Unit>(
                    h => () => h(Unit.Default),
                    h => altar.OnAltarBuilt += h,
                    h => altar.OnAltarBuilt -= h
            );
        }
    }

    /// <inheritdoc cref="IMonumentAltar"/>
    public class MonumentAltar : IMonumentAltar, ITickable
    {
        /// <summary>
        /// Raised only from OnConstructionFinished. An altar constructed with progress already at
        /// the threshold starts built and never raises it.
        /// </summary>
        public event AltarBuiltHandler OnAltarBuilt;

        public bool IsBuilt { get; private set; }
        public Position Center { get; }
        public Position HoleCenter { get; }
        public Position BridgePosition { get; }

        public IEnumerable<Position> Positions { get; }
        /// <summary>
        /// Progress counter, compared with _ticksUntilConstructed; ForceBuild sets it straight to
        /// that threshold.
        /// </summary>
        private int _ticksUnderConstruction;

        // Note that this set should be kept in sync with the agents behaviours (IsConstructer == (Agent.Behaviour == BehaviourType.BuildAltar))
        private readonly ISet<int> _constructers;

        private readonly int _ticksUntilConstructed;
        private readonly int _holeRadius;
        private readonly List<Position> _agentPositions;

        /// <summary>
        /// Incremented before every reshuffle and saved by ToDto, so a restored altar is shuffled
        /// with the last seed used.
        /// </summary>
        private int _agentPositionSeed;

        public MonumentAltar(int ticksUnderConstruction,
                             IEnumerable<int> constructers,
                             int ticksUntilConstructed,
                             Position center,
                             int holeRadius,
                             int initialAgentPositionSeed)
        {
            _ticksUnderConstruction = ticksUnderConstruction;
            _constructers = new HashSet<int>(constructers);
            _ticksUntilConstructed = ticksUntilConstructed;
            _holeRadius = holeRadius;

            // When restoring saved progress at or past the threshold, the altar counts as built
            // without raising OnAltarBuilt.
            IsBuilt = _ticksUnderConstruction >= _ticksUntilConstructed;

            HoleCenter = center;
            // With holeRadius 2, Center is three GoUpLeft steps from the hole center and
            // BridgePosition is two GoDownRight steps from it.
            Center = HoleCenter.GoUpLeft(holeRadius + 1);
            BridgePosition = HoleCenter.GoDownRight(holeRadius);

            Positions = CalculateCoveringPositions();
            // The spots come from AtDistance(holeRadius + 1), one step outside the hole radius;
            // with radius 2 that is distance 3.
            _agentPositions = HoleCenter.AtDistance(holeRadius + 1).ToList();

            _agentPositionSeed = initialAgentPositionSeed;
            ShuffleAgentPositions();
        }

        /// <summary>
        /// Throws on a duplicate id. The id is added before the subscriptions are made so that
        /// their TakeWhile checks find it.
        /// </summary>
        public void RegisterConstructer(Agent agent)
        {
            if (_constructers.Contains(agent.Id))
            {
                throw new ArgumentException($"Agent {agent.Id} is already registered as constructer");
            }

            _constructers.Add(agent.Id);
            InitializeAgentObservables(agent);
        }

        public bool IsConstructer(int agentId)
        {
            return _constructers.Contains(agentId);
        }

        /// <summary>
        /// Spots are picked by id modulo the spot count. With 6 spots, agent 14 gets index 2, and
        /// so does agent 8, so agents can share a spot.
        /// </summary>
        public Position GetPositionForAgent(int agentId)
        {
            int positionIndex = agentId % _agentPositions.Count;

            return _agentPositions.ElementAt(positionIndex);
        }

        /// <summary>
        /// The shuffle starts from the current order, not the original ring, so each call reorders
        /// the previous result.
        /// </summary>
        public void RandomizeAgentPositions()
        {
            _agentPositionSeed++;
            ShuffleAgentPositions();
        }

        /// <summary>
        /// Setting the counter to the threshold makes ToDto save a built state that the constructor
        /// reads back as built.
        /// </summary>
        public void ForceBuild()
        {
            if (IsBuilt)
            {
                return;
            }

            _ticksUnderConstruction = _ticksUntilConstructed;

            OnConstructionFinished();
        }

        /// <summary>
        /// Picks a random remaining element, moves it to the new list and repeats until every
        /// element has been moved once, which gives a permutation that depends on the seed.
        /// </summary>
        private void ShuffleAgentPositions()
        {
            Random random = new Random(_agentPositionSeed);
            List<Position>
                    sourceList = new List<Position>(_agentPositions),
                    targetList = new List<Position>();

            while (targetList.Count < _agentPositions.Count)
            {
                int index = random.Next(0, sourceList.Count);
                targetList.Add(sourceList[index]);
                sourceList.RemoveAt(index);
            }

            _agentPositions.Clear();
            _agentPositions.AddRange(targetList);

            Logger.LogDebug($"Monument altar positions randomized with seed {_agentPositionSeed}");
        }

        /// <summary>
        /// Geometry is not saved here, so the constructor must be given the same center and radius
        /// again on restore.
        /// </summary>
        public MonumentAltarDto ToDto()
        {
            return new MonumentAltarDto(_ticksUnderConstruction, _constructers.ToArray(), _agentPositionSeed);
        }

        /// <summary>
        /// Progress pauses while there are no constructers. With a threshold of 100, the tick that
        /// moves the counter from 99 to 100 finishes the altar.
        /// </summary>
        public void Tick(Tick tick)
        {
            if (IsBuilt || _constructers.Count <= 0)
            {
                return;
            }

            _ticksUnderConstruction++;

            if (_ticksUnderConstruction >= _ticksUntilConstructed)
            {
                OnConstructionFinished();
            }
        }

        /// <summary>
        /// IsBuilt is set before the event fires, so handlers already see the altar as built.
        /// </summary>
        private void OnConstructionFinished()
        {
            IsBuilt = true;
            OnAltarBuilt?.Invoke();

            // we copy to set to not have "Collection was modified; enumeration operation may not execute"
            if (_constructers.Count > 0)
            {
                foreach (int constructerId in new HashSet<int>(_constructers))
                {
                    UnregisterConstructer(constructerId);
                }
            }
        }

        private void UnregisterConstructer(int agentId)
        {
            if (!_constructers.Contains(agentId))
            {
                throw new ArgumentException($"Agent {agentId} is not registered as constructer");
            }

            _constructers.Remove(agentId);
        }

        /// <summary>
        /// Each subscription ends through TakeWhile at the first emission after the agent has left
        /// the set.
        /// </summary>
        private void InitializeAgentObservables(Agent agent)
        {
            agent.OnBehaviourTypeChangedAsObservable()
                 .TakeWhile(_ => _constructers.Contains(agent.Id))
                 .Subscribe(behaviour =>
                 {
                     // UnregisterConstructer throws for a missing id. This guard stops that when
                     // the altar finished or the other subscription already removed the agent.
                     if (behaviour != BehaviourType.BuildAltar && _constructers.Contains(agent.Id))
                     {
                         UnregisterConstructer(agent.Id);
                     }
                 })
                 .AddToScene();

            agent.OnDisappearedAsObservable()
                 .TakeWhile(_ => _constructers.Contains(agent.Id))
                 .Subscribe(_ =>
                 {
                     if (_constructers.Contains(agent.Id))
                     {
                         UnregisterConstructer(agent.Id);
                     }
                 })
                 .AddToScene();
        }

        /// <summary>
        /// The hole disc plus Center is turned into an outline and then filled, so Positions covers
        /// the whole area and not just its border.
        /// </summary>
        private IEnumerable<Position> CalculateCoveringPositions()
        {
            var altarOutlinePositions = HoleCenter.WithinDistance(_holeRadius).ToList();
            altarOutlinePositions.Add(Center);

            return altarOutlinePositions
                  .CreateOutline()
                  .FindFilledAreaFromOutline(true);
        }

        private static readonly Logger Logger = LoggerFactory.GetLogger(typeof(MonumentAltar));
    }
}

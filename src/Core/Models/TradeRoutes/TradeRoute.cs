/*
 * Runs one trade route, which holds two trades. NextTrade is the plan being edited, and
 * CurrentTrade is the trade the caravan is running. Beside its Started or Stopped status, the
 * route keeps a separate InProgress flag for an active cycle. StartTradeCycle snapshots the plan
 * into a fresh CurrentTrade for the caravan. EndTradeCycle hands the plan back to the caravan,
 * carrying the status the caravan reached. Initialize must follow construction so both trades and
 * their resource sets get balancing and modifiers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using RALVALOR.Core.Balancings.TradeRoutes;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings.Assignments;
using RALVALOR.Core.Models.Caravan;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Util.Logging;

namespace RALVALOR.Core.Models.TradeRoutes
{
    public class TradeRoute : ITradeRoute
    {
        private static readonly Logger Logger = LoggerFactory.GetLogger(typeof(TradeRoute));
        private readonly QuadrantId _quadrantId;
        /// <summary>
        /// Looks up the trade post worker by route id; it may return null.
        /// </summary>
        private readonly Func<int, Agent> _tradePostWorkerFunc;

        private TradeRouteStatus _status;
        private readonly Func<IEnumerable<QuadrantId>> _unlockedQuadrantsFunc;

        private TradeRouteBalancing _balancing;
        private TradeRouteModifiers _modifiers;

        public int Id { get; }

        public bool IsDisabled { get; private set; }

        public TradeRouteStatus Status
        {
            get => _status;
            private set
            {
                _status = value;
                OnChanged?.Invoke();
            }
        }

        public ITradeRouteBuilding Building { get; set; }

        public ITrade CurrentTrade { get; private set; }

        public ITrade NextTrade { get; }

        public event TradeChangedHandler OnChanged;

        public IReadOnlyList<Agent> Passengers => NextTrade.Passengers;

        public int NumberOfPassengerSlots => NextTrade.NumberOfPassengerSlots;

        public void AddPassenger(Agent passenger, Agent passengerToReplace = null)
        {
            NextTrade.AddPassenger(passenger, passengerToReplace);
            OnChanged?.Invoke();
        }

        public void RemovePassenger(Agent passenger)
        {
            NextTrade.RemovePassenger(passenger);
            OnChanged?.Invoke();
        }

        public bool CanStart => Status == TradeRouteStatus.Stopped && NextTrade.IsValid;

        public bool InProgress { get; private set; }

        public ITradeCaravan Caravan { get; }

        public TradeRoute(
            int id,
            QuadrantId quadrantId,
            Func<IEnumerable<QuadrantId>> unlockedQuadrantsFunc,
            ITradeCaravan caravan,
            [NotNull] Func<int, Agent> tradePostWorkerFunc
        ) : this(id, quadrantId, TradeRouteStatus.Stopped, false, new Trade(), new Trade(), caravan,
            unlockedQuadrantsFunc, tradePostWorkerFunc
        )
        {
            // Both trades start out heading to the first unlocked quadrant other than the route's
            // own; First throws if there is none.
            NextTrade.Destination = UnlockedQuadrantIds.First();
            CurrentTrade.Destination = UnlockedQuadrantIds.First();
        }

        public TradeRoute(
            int id,
            QuadrantId quadrantId,
            TradeRouteStatus status,
            bool inProgress,
            ITrade currentTrade,
            ITrade nextTrade,
            ITradeCaravan caravan,
            [NotNull] Func<IEnumerable<QuadrantId>> unlockedQuadrantsFunc,
            [NotNull] Func<int, Agent> tradePostWorkerFunc
        )
        {
            Id = id;
            _quadrantId = quadrantId;
            _status = status;
            InProgress = inProgress;
            CurrentTrade = currentTrade;
            NextTrade = nextTrade;
            _unlockedQuadrantsFunc = unlockedQuadrantsFunc;
            _tradePostWorkerFunc = tradePostWorkerFunc;
            Caravan = caravan;
            // Gives the caravan a back-reference to this route.
            Caravan.TradeRoute = this;
        }

        public void Initialize(TradeRouteBalancing balancing, TradeRouteModifiers modifiers)
        {
            _balancing = balancing;
            _modifiers = modifiers;
            InitializeTrade(CurrentTrade);
            InitializeTrade(NextTrade);
        }

        private void InitializeTrade(ITrade trade)
        {
            trade.Initialize(_balancing.Trade, _modifiers.Trade);
            trade.InboundResources.Initialize(_balancing.Resources, _modifiers.Resources);
            trade.OutboundResources.Initialize(_balancing.Resources, _modifiers.Resources);
        }

        public void StartRoute()
        {
            if (IsDisabled) throw new InvalidOperationException("Cannot start a trade route that is disabled");
            if (Status == TradeRouteStatus.Started)
                throw new InvalidOperationException("Cannot start a trade route that is already started");
            if (!NextTrade.IsValid) throw new InvalidOperationException("Cannot start a trade route that is not valid");

            Status = TradeRouteStatus.Started;

            OnChanged?.Invoke();
        }

        public void StopRoute()
        {
            if (Status == TradeRouteStatus.Stopped)
                throw new InvalidOperationException("Cannot stop a trade route that is already stopped");

            Status = TradeRouteStatus.Stopped;

            OnChanged?.Invoke();
        }

        public void StartTradeCycle()
        {
            // The copy restarts at TradePostStart and shares the plan's passenger agents, while
            // the plan keeps its destination and amounts for the next cycle.
            CurrentTrade = new Trade(NextTrade);

            // The flags stay set, so AddPassenger rejects these agents while they ride with
            // CurrentTrade.
            NextTrade.ClearAllPassengers();

            // Needed because the copy has no balancing yet; without it, slot and capacity reads on
            // CurrentTrade would throw.
            InitializeTrade(CurrentTrade);

            Caravan.CurrentTrade = CurrentTrade;

            CurrentTrade.Status = TradeStatus.TradePostStart;

            InProgress = true;

            OnChanged?.Invoke();
        }

        public TradeRouteDto ToDto()
        {
            return new TradeRouteDto(Id, _quadrantId, Building.Id, this);
        }

        public bool CanChangeQuadrant => UnlockedQuadrantIds.Count() > 1;

        public void NextQuadrant()
        {
            var quadrants = UnlockedQuadrantIds.ToList();
            // Wraps forward, e.g. [A, B, C] with C selected gives index 3, which wraps to A. A
            // destination missing from the list gives -1 + 1 = 0, so the first quadrant is chosen.
            var index = quadrants.IndexOf(NextTrade.Destination) + 1;

            if (index >= quadrants.Count)
            {
                index = 0;
            }

            NextTrade.Destination = quadrants[index];

            OnChanged?.Invoke();
        }

        public void PreviousQuadrant()
        {
            var quadrants = UnlockedQuadrantIds.ToList();
            // Example: [A, B, C] with A selected gives -1, which wraps to C; a missing destination
            // gives -2 and also picks C.
            var index = quadrants.IndexOf(NextTrade.Destination) - 1;

            if (index < 0)
            {
                index = quadrants.Count - 1;
            }

            NextTrade.Destination = quadrants[index];

            OnChanged?.Invoke();
        }

        public void Disable()
        {
            if (IsDisabled) throw new InvalidOperationException("Cannot disable a trade route that is already disabled");

            IsDisabled = true;

            // StopRoute does not check IsDisabled, so stopping still succeeds after the flag is
            // set.
            if (Status != TradeRouteStatus.Stopped) StopRoute();

            var agent = _tradePostWorkerFunc(Id);

            if (agent != null)
            {
                // The freed worker goes back to the center quadrant and is shown again before the
                // caravan is destroyed.
                agent.UnassignFromBuilding();
                agent.QuadrantId = QuadrantId.Center;
                agent.Visibility.Show();
            }

            Caravan.Destroy();

            OnChanged?.Invoke();
        }

        public void EndTradeCycle()
        {
            InProgress = false;

            // NextTrade takes the status reached by the caravan's trade and becomes the caravan's
            // trade again while it prepares.
            NextTrade.CopyStatus(Caravan.CurrentTrade);
            Caravan.CurrentTrade = NextTrade;
            Caravan.Status = CaravanStatus.Preparing;
            OnChanged?.Invoke();
        }

        /// <summary>
        /// Re-read from the supplied function on every access; CanChangeQuadrant needs at least two
        /// such quadrants.
        /// </summary>
        private IEnumerable<QuadrantId> UnlockedQuadrantIds =>
            _unlockedQuadrantsFunc().Where(id => id != _quadrantId);
    }
}

/*
 * Models one map quadrant as it moves from Locked through ReadyToSetup and CaravanSent to
 * Unlocked, and as it is torn down to Abandoned or Destroyed. It checks whether the player can
 * afford the outpost and has explored enough, pays the cost through injected callbacks, and tracks
 * which resource types among its tiles have been discovered. Initialize must be called to
 * subscribe to the streams that feed exploration rate and affordability, react to caravan arrival
 * and finish abandonment. The disposable it returns ends those subscriptions. LoadFromDto and
 * ToDto round-trip the status, the unlock tick and the immigration countdown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Balancings.Quadrants;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Caravan;
using RALVALOR.Core.Models.Quadrants.Immigration;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Models.Tiles;
using RALVALOR.Core.Util.Logging;
using UniRx;

namespace RALVALOR.Core.Models.Quadrants
{
    public class Quadrant : IQuadrant
    {
        private static readonly Logger Logger = LoggerFactory.GetLogger(typeof(Quadrant));

        /// <summary>
        /// Stays -1 until Unlock records the current tick, or until LoadFromDto restores a saved
        /// value.
        /// </summary>
        public int TickUnlocked { get; private set; } = -1;

        public QuadrantId Id { get; }
        public QuadrantStatus Status { get; private set; }

        /// <summary>
        /// Keys come only from RegisterResourceTilesWithDiscoverableResources; a true value means
        /// that resource type has been discovered.
        /// </summary>
        public IEnumerable<ResourceType> Resources => _resourcesInQuadrant.Keys;

        public IEnumerable<ResourceType> DiscoveredResources =>
            _resourcesInQuadrant
                .Where(kvp => kvp.Value)
                .Select(kvp => kvp.Key);

        public IEnumerable<ResourceType> UndiscoveredResources =>
            _resourcesInQuadrant
                .Where(kvp => !kvp.Value)
                .Select(kvp => kvp.Key);

        public IQuadrantImmigration Immigration { get; }

        public IResources ResourcesForOutpostCaravan { get; }

        /// <summary>
        /// These are the same three conditions that PayCostAndPrepareToSetup checks, so when this
        /// is true that call will not throw.
        /// </summary>
        public bool CanSetupForOutpostCaravan =>
            Status == QuadrantStatus.Locked &&
            EnoughResourcesToSetupOutpost &&
            ExplorationRateFulfilled;

        /// <summary>
        /// This is a cached flag, set only when the resourcesChanged stream emits, so it stays
        /// false until Initialize is called and the first emission arrives.
        /// </summary>
        public bool EnoughResourcesToSetupOutpost { get; private set; }

        /// <summary>
        /// The callback is evaluated again on every read, so the value used when paying is read
        /// fresh rather than taken from the affordability check.
        /// </summary>
        public int InfluenceToSendOutpostCaravan => _influenceToSendOutpostCaravanFunc();
        public bool CanSendOutpostCaravan => Status == QuadrantStatus.ReadyToSetup;

        public float ExplorationRate { get; private set; }
        public float ExplorationRateToSetupOutpost { get; }

        /// <summary>
        /// Inclusive comparison: a rate of 0.75 against a threshold of 0.75 passes. ExplorationRate
        /// is 0 until the exploration stream emits.
        /// </summary>
        public bool ExplorationRateFulfilled => ExplorationRate >= ExplorationRateToSetupOutpost;

        public event QuadrantChangedHandler OnChanged;
        public event DiscoverableResourceChangedHandler OnDiscoverableResourceChanged;
        public event StatusChangedHandler OnStatusChanged;

        /// <summary>
        /// Maps each resource type found on this quadrant's tiles to whether it has been
        /// discovered.
        /// </summary>
        private readonly IDictionary<ResourceType, bool> _resourcesInQuadrant = new Dictionary<ResourceType, bool>();
        private readonly Func<int> _influenceToSendOutpostCaravanFunc;
        private readonly Action<IResources> _removeResourcesAction;
        private readonly Action<float> _removeInfluenceAction;
        private readonly Func<int> _currentTickFunc;
        private readonly Func<int> _getAgentsInQuadrantFunc;

        public Quadrant(
            QuadrantId id,
            IResources requiredResources,
            Func<int> influenceToSendOutpostCaravanFunc,
            float explorationRateToSetupOutpost,
            QuadrantStatus status,
            Action<IResources> removeResourcesAction,
            Action<float> removeInfluenceAction,
            Func<int> currentTickFunc,
            QuadrantsModifiers modifiers,
            Action spawnAgentAction,
            Func<int> getAgentsInQuadrantFunc)
        {
            Id = id;
            ResourcesForOutpostCaravan = requiredResources;
            ExplorationRateToSetupOutpost = explorationRateToSetupOutpost;
            Status = status;
            _influenceToSendOutpostCaravanFunc = influenceToSendOutpostCaravanFunc;
            _removeResourcesAction = removeResourcesAction;
            _removeInfluenceAction = removeInfluenceAction;
            _currentTickFunc = currentTickFunc;
            _getAgentsInQuadrantFunc = getAgentsInQuadrantFunc;
            // Immigration is told whether the quadrant starts out unlocked; a later unlock informs
            // it through OnUnlocked in Unlock.
            Immigration = new QuadrantImmigration(modifiers, spawnAgentAction, Status == QuadrantStatus.Unlocked, id);
        }

        /// <summary>
        /// All three checks run before anything is paid, so a call that throws leaves resources and
        /// influence untouched.
        /// </summary>
        public void PayCostAndPrepareToSetup()
        {
            if (Status != QuadrantStatus.Locked)
                throw new InvalidOperationException($"Status must be {QuadrantStatus.Locked} to unlock quadrant");
            if (!EnoughResourcesToSetupOutpost)
                throw new InvalidOperationException("Not enough resources to unlock quadrant");
            if (!ExplorationRateFulfilled)
                throw new InvalidOperationException("Not enough explored to unlock quadrant");

            // The cost is removed before the status changes, so listeners notified by SetStatus
            // already see the reduced stock.
            PaySetupCost();
            SetStatus(QuadrantStatus.ReadyToSetup);
        }

        public void SendOutpostCaravan()
        {
            if (Status != QuadrantStatus.ReadyToSetup)
                throw new InvalidOperationException(
                    $"Status must be {QuadrantStatus.ReadyToSetup} to send outpost caravan");

            LogForQuadrant("Outpost caravan sent");
            SetStatus(QuadrantStatus.CaravanSent);
        }

        /// <summary>
        /// Passing false skips the CaravanSent status check entirely.
        /// </summary>
        public void Unlock(bool checkPreconditions = true)
        {
            if (checkPreconditions && (Status != QuadrantStatus.CaravanSent))
                throw new InvalidOperationException($"Status must be {QuadrantStatus.CaravanSent} to unlock quadrant");

            LogForQuadrant("Unlocked quadrant");
            // The tick is recorded before SetStatus raises its events, so handlers that read
            // TickUnlocked see the new value.
            TickUnlocked = _currentTickFunc();
            SetStatus(QuadrantStatus.Unlocked);
            Immigration.OnUnlocked();
        }

        /// <summary>
        /// An Unlocked quadrant that still holds agents becomes Abandoned, and the
        /// agentQuadrantIdChanged subscription later moves it to Destroyed once the agent count
        /// reaches zero. Any other status, or zero agents, goes straight to Destroyed.
        /// </summary>
        public void Destroy()
        {
            if (Status == QuadrantStatus.Unlocked && _getAgentsInQuadrantFunc() > 0)
            {
                SetStatus(QuadrantStatus.Abandoned);
            }
            else
            {
                SetStatus(QuadrantStatus.Destroyed);
            }
        }

        /// <summary>
        /// Each distinct associated resource type counts as discovered if at least one of its tiles
        /// is explored; for example, three tiles of one type with one explored gives true.
        /// Dictionary.Add throws if a type is already registered, so it fails on a second call that
        /// repeats a type. The event is raised once, after all types are added.
        /// </summary>
        public void RegisterResourceTilesWithDiscoverableResources(IEnumerable<ITile> tiles)
        {
            // The tiles are materialized once because the loop below enumerates them again for
            // every resource type.
            var tileList = tiles.ToList();
            foreach (var resourceType in tileList.Select(tile => tile.Type.GetAssociatedResource()).Distinct())
            {
                var isDiscovered = tileList
                    .Where(tile => tile.Type.GetAssociatedResource() == resourceType)
                    .Any(tile => tile.IsExplored);

                _resourcesInQuadrant.Add(resourceType, isDiscovered);
            }

            OnDiscoverableResourceChanged?.Invoke();
        }

        /// <summary>
        /// Types this quadrant does not contain are silently ignored, whereas DiscoverResource
        /// throws for them. A type that is already discovered is set again and still raises the
        /// event.
        /// </summary>
        public void AttemptDiscoverResource(ResourceType resourceType)
        {
            if (!_resourcesInQuadrant.Keys.Contains(resourceType))
                return;

            DiscoverResource(resourceType);
        }

        private void SetStatus(QuadrantStatus status)
        {
            Status = status;
            OnChanged?.Invoke();
            OnStatusChanged?.Invoke(Status);
        }

        private void PaySetupCost()
        {
            _removeResourcesAction(ResourcesForOutpostCaravan);
            _removeInfluenceAction(InfluenceToSendOutpostCaravan);
        }

        private void DiscoverResource(ResourceType resourceType)
        {
            if (!_resourcesInQuadrant.Keys.Contains(resourceType))
                throw new ArgumentException($"Quadrant {Id} does not contain resource {resourceType}");

            _resourcesInQuadrant[resourceType] = true;
            OnDiscoverableResourceChanged?.Invoke();
        }

        public void LoadFromDto(QuadrantDto dto)
        {
            // Status is assigned directly rather than through SetStatus, so only OnChanged fires
            // here and OnStatusChanged does not.
            Status = dto.Status;
            TickUnlocked = dto.TickUnlocked;

            Immigration.TicksUntilNextImmigration = dto.TicksUntilNextImmigration;
            OnChanged?.Invoke();
        }

        public IDisposable Initialize(
            IObservable<float> quadrantExplorationRate,
            IObservable<IResourceStorage> resourcesChanged,
            IObservable<ICaravan> outpostCaravanArrived,
            IObservable<IQuadrant> anyQuadrantUnlocked,
            IObservable<Unit> agentQuadrantIdChanged)
        {
            return new CompositeDisposable
            {
                quadrantExplorationRate.Subscribe(rate =>
                {
                    ExplorationRate = rate;
                    OnChanged?.Invoke();
                }),
                resourcesChanged.Subscribe(resources =>
                {
                    // Both the resource bundle and the influence cost must be covered; for
                    // example, 40 influence against a cost of 50 gives false even when every other
                    // resource suffices.
                    EnoughResourcesToSetupOutpost = resources.CanRemove(ResourcesForOutpostCaravan) &&
                                                    resources.Amount(ResourceType.Influence) >=
                                                    InfluenceToSendOutpostCaravan;
                    OnChanged?.Invoke();
                }),
                outpostCaravanArrived.Subscribe(_ =>
                {
                    // The arriving caravan itself is not inspected; any arrival while this
                    // quadrant is in CaravanSent unlocks it.
                    if (Status != QuadrantStatus.CaravanSent)
                        return;

                    // Unlock already raises OnChanged through SetStatus, so listeners are notified
                    // twice.
                    Unlock();
                    OnChanged?.Invoke();
                }),
                anyQuadrantUnlocked.Subscribe(quadrant =>
                {
                    // Another quadrant's unlock refreshes this quadrant's listeners; this
                    // quadrant's own unlock has already notified them through SetStatus.
                    if (quadrant.Id != Id)
                        OnChanged?.Invoke();
                }),
                agentQuadrantIdChanged.Subscribe(_ =>
                {
                    // This completes the abandonment that Destroy started, once the last agent has
                    // left.
                    if (_getAgentsInQuadrantFunc() == 0 &&
                        Status == QuadrantStatus.Abandoned)
                    {
                        SetStatus(QuadrantStatus.Destroyed);
                    }
                })
            };
        }

        public QuadrantDto ToDto() => new QuadrantDto(Id, Status, TickUnlocked, Immigration.TicksUntilNextImmigration);

        private void LogForQuadrant(string message)
        {
            // The quadrant id is attached to the logging context for this single message and
            // removed straight after.
            MDC.Put(MDCKey.Quadrant, Id);
            Logger.LogInfo(message);
            MDC.Remove(MDCKey.Quadrant);
        }
    }
}

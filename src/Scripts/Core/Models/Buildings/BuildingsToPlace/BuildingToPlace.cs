/*
 * Holds the placement state of one building type and decides whether it can be placed now. Fixed
 * rules come from the definition and balancing. Live state sits in private flags and per-quadrant
 * maps that InitializeDependencies keeps current by subscribing to placement, destruction,
 * quadrant, act and modifier streams. Most update methods compare the old and new value and raise
 * OnChanged only on a difference. Until InitializeDependencies runs, most flags keep their true
 * defaults.
 */
#pragma warning disable 0067

using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Balancings.Buildings;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Models.Acts;
using RALVALOR.Core.Models.Quadrants;
using UniRx;
using UnityEngine;

namespace RALVALOR.Core.Models.Buildings.BuildingsToPlace
{
    public class BuildingToPlace : IBuildingToPlace
    {
        public bool OutpostMustHaveBeenUnlockedFulfilled { get; private set; } = true;

        private bool RequiresFulfilled { get; set; } = true;

        private readonly BuildingToPlaceDefinition _definition;

        private readonly IBuildingBalancing _balancing;

        private readonly Predicate<BuildingType> _buildingTypeWasPlacedPredicate;

        private readonly Predicate<QuadrantId> _isQuadrantUnlockedPredicate;

        private readonly AllBuildingsModifiers _allBuildingsModifiers;

        private readonly BuildingModifiers _buildingModifiers;

        /// <summary>
        /// Placed-minus-destroyed count per quadrant, counted only from events received after
        /// InitializeDependencies; a destruction with no prior count goes to -1.
        /// </summary>
        private readonly IDictionary<QuadrantId, int> _counts = new Dictionary<QuadrantId, int>();

        /// <summary>
        /// Per-quadrant cache of requirements still unmet; UpdateRequiresFulfilled removes entries
        /// from these lists as types get placed, and removed entries stay removed.
        /// </summary>
        private readonly IDictionary<QuadrantId, List<BuildingType>> _requires = new Dictionary<QuadrantId, List<BuildingType>>();

        private QuadrantId CurrentQuadrantId { get; set; }

        private bool _isInOutpost; 
        private bool _hasUnlockedQuadrant = true;

        public bool NotAtLimit { get; private set; } = true;

        private bool _requiresActFulfilled = true;
        private readonly IResources _basicCosts;


        public BuildingToPlace(BuildingToPlaceDefinition definition,
            IBuildingBalancing balancing,
            AllBuildingsModifiers allBuildingsModifiers,
            Predicate<BuildingType> buildingTypeWasPlacedPredicate,
            Predicate<QuadrantId> isQuadrantUnlockedPredicate,
            BuildingModifiers buildingModifiers)
        {
            _definition = definition;
            _balancing = balancing;
            _buildingTypeWasPlacedPredicate = buildingTypeWasPlacedPredicate;
            _allBuildingsModifiers = allBuildingsModifiers;
            _buildingModifiers = buildingModifiers;

            // Costs starts as the unmodified balancing costs so CalculateCosts has a previous
            // value to compare with; OnChanged has no handlers yet, so no event fires here.
            _basicCosts = _balancing.Costs;
            Costs = _basicCosts;
            _isInOutpost = false;
            _isQuadrantUnlockedPredicate = isQuadrantUnlockedPredicate;
            CalculateCosts();
            // Rejects a definition that sets both MustBeInOutpost and MustBePlacedInCenter, so
            // IsInCorrectQuadrant only ever sees one restriction.
            EnsurePlacementRequirementsAreValid();
        }

        public event ChangedHandler OnChanged;

        public BuildingType Type => _definition.Type;

        public IList<BuildingType> Requires
        {
            get
            {
                // Built once per quadrant from a copy of the general requirements, plus the
                // outpost-specific ones in an outpost quadrant. Example: requires [A] and outpost
                // requires [B] give [A, B] in an outpost and [A] elsewhere; the copy keeps the
                // definition's lists untouched when the cache is trimmed.
                if (_requires.TryGetValue(CurrentQuadrantId, out var requiresValues))
                {
                    return requiresValues;
                }
                var requires = _definition.Requires.ToList();
                if (CurrentQuadrantId.IsOutpostQuadrant())
                {
                    requires.AddRange(_definition.OutpostSpecificRequires);
                }
                _requires[CurrentQuadrantId] = requires;
                return requires;
            }
        }

        public int Limit => _definition.Limit;

        public IResources Costs { get; private set; }

        /// <summary>
        /// The refund fraction plus the modifier offset is clamped to 0..1 before scaling Costs.
        /// Example: 0.5 + 0.2 gives 70% of Costs; 0.9 + 0.3 clamps to 100%.
        /// </summary>
        public IResources Refund => Costs.Multiply(Mathf.Clamp(_balancing.RefundFraction + _allBuildingsModifiers.RefundFractionOffset, 0f, 1 /* 100% */));

        public IEnumerable<Modification> DisablingModifications => _buildingModifiers.IsDisabledModifications.FindAll();

        public bool HasLimit => _definition.Limit > 0;

        public bool ComingSoon => _definition.ComingSoon;

        public bool MustBeInOutpost => _definition.MustBeInOutpost;

        /// <summary>
        /// An outpost-only type needs an outpost quadrant, a center-only type needs a non-outpost
        /// quadrant, and a type with neither flag passes anywhere.
        /// </summary>
        private bool IsInCorrectQuadrant =>
            (MustBeInOutpost && _isInOutpost) ||
            (MustBePlacedInCenter && !_isInOutpost) ||
            (!MustBeInOutpost && !MustBePlacedInCenter);

        private bool OneOutpostMustHaveBeenUnlocked => _definition.OutpostMustHaveBeenUnlocked;

        public bool MustBePlacedInCenter => _definition.MustBePlacedInCenter;

        public bool IsVisible => !_definition.MustBeUnlockedViaModifier || _buildingModifiers.IsUnlocked;

        private bool HasRequires => _definition.Requires.Count > 0 || _definition.OutpostSpecificRequires.Count > 0;

        /// <summary>
        /// Null unless an act gate exists, is unmet, and is not ignored by a modifier.
        /// </summary>
        public ActId? RequiresAct => HasRequiresAct && !_requiresActFulfilled && !_buildingModifiers.IgnoresActRequirements ? _definition.RequiresAct : default(ActId?);

        /// <summary>
        /// ActId.One is the definition's default, so only a later act counts as a requirement.
        /// </summary>
        private bool HasRequiresAct => _definition.RequiresAct > ActId.One;

        public bool CanBePlaced => RequiresFulfilled
                                   && NotAtLimit
                                   && !ComingSoon
                                   && _requiresActFulfilled
                                   && IsInCorrectQuadrant
                                   && _hasUnlockedQuadrant
                                   && OutpostMustHaveBeenUnlockedFulfilled
                                   && !_buildingModifiers.IsDisabled
                                   && UnlockModifierRequirementsMet;

        private bool UnlockModifierRequirementsMet => !_definition.MustBeUnlockedViaModifier || _buildingModifiers.IsUnlocked;

        public IEnumerable<Modification> CostsModifications => _allBuildingsModifiers.CostsMultiplierModifications.FindAll();


        public IDisposable InitializeDependencies(
            IObservable<QuadrantId> buildingOfSameTypePlaced,
            IObservable<QuadrantId> buildingOfSameTypeDestroyed,
            IObservable<Unit> buildingOfAnyTypePlaced,
            IObservable<ActId> currentActChanged,
            IObservable<QuadrantId> quadrantChanged,
            IObservable<IQuadrant> quadrantStatusChanged)
        {
            var disposable = new CompositeDisposable();
            // Coming-soon types get no subscriptions, and their own flag already blocks
            // CanBePlaced; the empty disposable still lets the caller dispose them the same way.
            if (ComingSoon)
            {
                return disposable;
            }
            _allBuildingsModifiers.CostsMultiplierModifications.OnChangedAsObservable()
                .Subscribe(_ => CalculateCosts())
                .AddTo(disposable);
            // Any quadrant becoming unlocked sets _hasUnlockedQuadrant from the predicate for that
            // quadrant's id, not necessarily the current one.
            quadrantStatusChanged.Subscribe((quadrant) =>
            {
                if (quadrant.Status == QuadrantStatus.Unlocked)
                {
                    CheckQuadrantUnlocked(quadrant.Id);
                }
            }).AddTo(disposable);
            // Registered ahead of the requires handler below, which reads CurrentQuadrantId rather
            // than the emitted id. Restricted types run HandleQuadrantChange through
            // UpdateRequiresQuadrantTypeFulfilled instead.
            quadrantChanged.Subscribe(id =>
            {
                CurrentQuadrantId = id;
                if (!MustBeInOutpost && !MustBePlacedInCenter)
                {
                    HandleQuadrantChange(id);
                }
            }).AddTo(disposable);
            if (HasLimit)
            {
                buildingOfSameTypePlaced
                    .Subscribe(IncrementCount)
                    .AddTo(disposable);
                buildingOfSameTypeDestroyed
                    .Subscribe(DecrementCount)
                    .AddTo(disposable);
                quadrantChanged.Subscribe(UpdateNotOverLimit)
                    .AddTo(disposable);
                // Sets NotAtLimit for the quadrant known now; with no counts yet this is 0 <
                // Limit, which is true for any positive limit.
                UpdateNotOverLimit(CurrentQuadrantId);
            }
            if (HasRequires)
            {
                buildingOfAnyTypePlaced.Subscribe(_ => UpdateRequiresFulfilled())
                    .AddTo(disposable);
                quadrantChanged.Subscribe((id) => UpdateRequiresFulfilled())
                    .AddTo(disposable);
                // Initial check, so requirements already met before subscription are reflected at
                // once.
                UpdateRequiresFulfilled();
            }
            if (HasRequiresAct)
            {
                currentActChanged.Subscribe(UpdateRequiresActFulfilled)
                    .AddTo(disposable);
            }
            
            if (MustBeInOutpost || MustBePlacedInCenter)
            {
                quadrantChanged.Subscribe(UpdateRequiresQuadrantTypeFulfilled)
                    .AddTo(disposable);
            }

            // Starts unfulfilled, and only an outpost unlock event after this call sets it true;
            // quadrants unlocked earlier are not looked at.
            if (OneOutpostMustHaveBeenUnlocked)
            {
                OutpostMustHaveBeenUnlockedFulfilled = false;
                
                quadrantStatusChanged.Where(quadrant => quadrant.Id.IsOutpostQuadrant() && quadrant.Status == QuadrantStatus.Unlocked)
                    .Subscribe(_ => UpdateOneOutpostHasBeenUnlocked())
                    .AddTo(disposable);
            }
            
            return disposable;
        }

        private void CalculateCosts()
        {
            // Recomputed from the base costs, not from the current Costs, so repeated multiplier
            // changes do not compound; OnChanged fires only when the result differs.
            var previous = Costs;
            var next = _basicCosts.Multiply(_allBuildingsModifiers.CostsMultiplier);

            if (previous.Equals(next)) return;

            Costs = next;

            OnChanged?.Invoke(this);
        }

        private void EnsurePlacementRequirementsAreValid()
        {
            if (MustBeInOutpost && MustBePlacedInCenter)
            {
                throw new Exception(
                    $"Building of type {_definition.Type} has both {nameof(MustBeInOutpost)} and MustBeInCenter set to true.");
            }
        }

        private void IncrementCount(QuadrantId quadrantId)
        {
            if (!_counts.ContainsKey(quadrantId))
            {
                _counts[quadrantId] = 0;
            }
            _counts[quadrantId]++;
            // NotAtLimit is recomputed for the quadrant of the event, which need not be the
            // current one. Example: with Limit 2, a count of 1 becomes 2, and 2 < 2 is false.
            UpdateNotOverLimit(quadrantId);
        }

        private void DecrementCount(QuadrantId quadrantId)
        {
            if (!_counts.ContainsKey(quadrantId))
            {
                _counts[quadrantId] = 0;
            }
            _counts[quadrantId]--;
            UpdateNotOverLimit(quadrantId);
        }

        private void UpdateNotOverLimit(QuadrantId quadrantId)
        {
            var previous = NotAtLimit;
            var count = _counts.TryGetValue(quadrantId, out var value) ? value : 0;
            NotAtLimit = count < Limit;

            if (previous == NotAtLimit) return;

            OnChanged?.Invoke(this);
        }

        private void UpdateRequiresFulfilled()
        {
            if (!HasRequires) return;

            var previous = RequiresFulfilled;

            // Reading Requires creates the cache entry for the current quadrant, so the indexer on
            // the next line cannot miss.
            var _ = Requires;

            // Drops every type the service reports as placed in the current quadrant. Example: [A,
            // B] with A placed leaves [B], which is unfulfilled; once B is placed the list is
            // empty and RequiresFulfilled becomes true.
            _requires[CurrentQuadrantId].RemoveAll(_buildingTypeWasPlacedPredicate);
            RequiresFulfilled = _requires[CurrentQuadrantId].Count == 0;

            if (previous == RequiresFulfilled) return;

            OnChanged?.Invoke(this);
        }

        private void UpdateRequiresActFulfilled(ActId currentAct)
        {
            var previous = _requiresActFulfilled;

            // A modifier that ignores act requirements fulfils this in any act.
            _requiresActFulfilled = currentAct >= _definition.RequiresAct || _buildingModifiers.IgnoresActRequirements;

            if (previous == _requiresActFulfilled) return;

            OnChanged?.Invoke(this);
        }

        private void UpdateRequiresQuadrantTypeFulfilled(QuadrantId id)
        {
            var previous = _isInOutpost;

            HandleQuadrantChange(id);

            // Only the outpost/non-outpost flip is reported here; an unlock-state change inside
            // HandleQuadrantChange raises its own event, so one quadrant change can fire OnChanged
            // twice.
            if (previous == _isInOutpost) return;

            OnChanged?.Invoke(this);
        }

        private void UpdateOneOutpostHasBeenUnlocked()
        {
            // Raises OnChanged on every matching event, even when the flag was already fulfilled.
            OutpostMustHaveBeenUnlockedFulfilled = true;
            OnChanged?.Invoke(this);
        }

        private void HandleQuadrantChange(QuadrantId id)
        {
            _isInOutpost = id.IsOutpostQuadrant();

            CheckQuadrantUnlocked(id);
        }

        private void CheckQuadrantUnlocked(QuadrantId id)
        {
            var previous = _hasUnlockedQuadrant;

            _hasUnlockedQuadrant = _isQuadrantUnlockedPredicate(id);

            if (previous == _hasUnlockedQuadrant) return;

            OnChanged?.Invoke(this);
        }
    }
}

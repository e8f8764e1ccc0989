/*
 * Shared logic for tribe attributes that the player can raise or lower within -3..3.
 * InfluenceableValue keeps a base value and works out whether a step up or down is affordable. It
 * pays either in influence resources or, when agent loss applies, in agents.
 * InitializeDependencies keeps those flags current from several observables and raises OnChanged.
 * The extension methods turn OnChanged into an observable and build localization keys for
 * attribute names, descriptions and lore.
 */
using JetBrains.Annotations;
using System;
using System.Collections.Generic;
using RALVALOR.Core.Localization;
using UniRx;
using UnityEngine;

namespace RALVALOR.Core.Models.Tribe {
    [PublicAPI]
    public static class InfluenceableValueExtensions {
        /// <summary>
        /// Wraps the parameterless OnChanged event so each raise emits the value itself. StartWith
        /// makes a new subscriber get the current value at once instead of waiting for the next
        /// change.
        /// </summary>
        public static IObservable<T> OnChangedAsObservable<T>(this T influenceableValue) where T : IInfluenceableValue {
            return Observable.FromEvent<InfluenceableValueHandler, T>(
                    h => (() => { h(influenceableValue); }),
                    h => influenceableValue.OnChanged += h,
                    h => influenceableValue.OnChanged -= h)
                .StartWith(influenceableValue);
        }
    }

    public abstract class InfluenceableValue : IInfluenceableValue {
        /// <summary>
        /// Share of all agents lost per change when agent loss applies. Rounding is upward, with a
        /// minimum of 1: 25 agents lose 3, and 0 agents still require 1.
        /// </summary>
        public const float AgentLossFraction = 0.1f;
        protected readonly Balancings.Modifiers Modifiers;

        public int BaseValue { get; private set; }
        public abstract int Value { get; }
        public int ChangeBaseCosts { get; }
        protected abstract float ChangeCostsMultiplier { get; }
        public abstract bool CannotBecomeNegative { get; }
        public abstract bool ChangeCostsAgentLoss { get; }
        public float ChangeCosts { get; private set; }
        public int AgentLossCount { get; private set; }

        public bool CanBeIncremented { get; private set; }
        public bool CanBeDecremented { get; private set; }
        public event InfluenceableValueHandler OnChanged;
        public abstract IEnumerable<Modifications.Modification> ValueModifications { get; }
        public abstract IEnumerable<Modifications.Modification> ChangeCostsModifications { get; }
        public abstract IEnumerable<Modifications.Modification> CannotBecomeNegativeModifications { get; }
        public abstract IEnumerable<Modifications.Modification> ChangeCostsAgentLossModifications { get; }

        protected InfluenceableValue(Balancings.Modifiers modifiers, int value, int changeBaseCosts) {
            Modifiers = modifiers;
            ChangeBaseCosts = changeBaseCosts;
            BaseValue = value;
        }

        public void Increment() {
            // The base value stays within -3..3; incrementing at 3 leaves it at 3 but still raises
            // OnChanged.
            BaseValue = Mathf.Clamp(BaseValue + 1, -3, 3);
            OnChanged?.Invoke();
        }

        public void Decrement() {
            BaseValue = Mathf.Clamp(BaseValue - 1, -3, 3);
            OnChanged?.Invoke();
        }

        public void Set(int value) {
            BaseValue = Mathf.Clamp(value, -3, 3);
            OnChanged?.Invoke();
        }

        /// <summary>
        /// Unlike Set, this takes the value as given, without clamping.
        /// </summary>
        public void Initialize(int baseValue) {
            BaseValue = baseValue;
            OnChanged?.Invoke();
        }

        /// <summary>
        /// CombineLatest emits only after every source has emitted at least once, then again on any
        /// change. The returned subscription must be disposed to stop the updates.
        /// </summary>
        public IDisposable InitializeDependencies(IObservable<IInfluenceableValue> valueChange,
            IObservable<Unit> changeCosts, IObservable<ResourceStorages.IResourceStorage> resourcesChange,
            IObservable<Unit> agentLossCostModificationObservable,
            IObservable<Tuple<int, int>> agentCountChangedObservableWithSafeAgents,
            IObservable<Unit> agentSentOnJourneyObservable) {
            return valueChange.CombineLatest(changeCosts, resourcesChange, agentLossCostModificationObservable,
                    agentCountChangedObservableWithSafeAgents, agentSentOnJourneyObservable, Tuple.Create)
                .Subscribe(tuple => {
                    // Only the emitted value, the resources and the agent counts are read; the
                    // other sources only trigger a recompute.
                    var (value, _, resources, _, (agentsCount, availableAgentsCount), _) = tuple;
                    AgentLossCount = Mathf.Clamp(Mathf.CeilToInt(agentsCount * AgentLossFraction), 1, int.MaxValue);
                    // With base costs 10 and multiplier 1.5, a change costs 15 influence.
                    var costs = ChangeBaseCosts * ChangeCostsMultiplier;
                    // Raising needs headroom below 3 and a way to pay. It pays in influence when
                    // agent loss is off, or in enough available agents to cover AgentLossCount
                    // when agent loss is on.
                    bool canBeIncremented = value.BaseValue < 3 &&
                                            ((resources.Has(ResourceStorages.ResourceType.Influence, costs) &&
                                              !ChangeCostsAgentLoss) ||
                                             (ChangeCostsAgentLoss && AgentLossCount <= availableAgentsCount));
                    // Same payment rule as raising, plus a floor. Under CannotBecomeNegative,
                    // lowering also needs the emitted value's base above 0, so it can reach 0 but
                    // not go below.
                    bool canBeDecremented = value.BaseValue > -3 &&
                                            (resources.Has(ResourceStorages.ResourceType.Influence, costs) &&
                                             !ChangeCostsAgentLoss ||
                                             ChangeCostsAgentLoss && AgentLossCount <= availableAgentsCount) &&
                                            (!CannotBecomeNegative ||
                                             CannotBecomeNegative && value.BaseValue > 0);
                    // The new state is compared with the previous one, so OnChanged fires only
                    // when a flag or the cost really differs.
                    bool changed = (canBeDecremented != CanBeDecremented || canBeIncremented != CanBeIncremented ||
                                    costs != ChangeCosts);
                    CanBeIncremented = canBeIncremented;
                    CanBeDecremented = canBeDecremented;
                    ChangeCosts = costs;
                    if (changed) OnChanged?.Invoke();
                });
        }
    }

    [PublicAPI]
    public static class TribeAttributeTypeExtensions {
        /// <summary>
        /// A type member named X yields the key X, and the description and lore keys add the
        /// suffixes .description and .lore, all in the Tribe table.
        /// </summary>
        public static LocaKey ToNameLocaKey(this TribeAttributeType type) {
            return new LocaKey(TableReferenceId.Tribe, $"{type}");
        }

        public static LocaKey ToDescriptionLocaKey(this TribeAttributeType type) {
            return new LocaKey(TableReferenceId.Tribe, $"{type}.description");
        }

        public static LocaKey ToLoreLocaKey(this TribeAttributeType type) {
            return new LocaKey(TableReferenceId.Tribe, $"{type}.lore");
        }
    }
}

/*
 * Tracks one medicine type's flow in one quadrant. Delivered amounts are split by a ratio between
 * a ritual store and a local consumption store; the ritual store lives in an external account
 * reached through the constructor's delegates. A tick counter measures time since the last
 * consumption. On each matching round, while enabled, Tick empties the consumption store among the
 * current agents, rolls trait changes for each agent and signals the definition's modifications.
 * ApplyModification hands the definition a live per-agent amount, and ToDto snapshots everything
 * except the ritual store.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Attributes;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Balancings.Buildings.SpiritLodge.DailyConsumption;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Medicine.Effects;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.SpiritualUpgrades;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Time;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.Randomness;
using UnityEngine;

namespace RALVALOR.Core.Models.Medicine.Distribution
{
    public class MedicineDistribution : IMedicineDistribution
    {
        private readonly Modifiers _modifiers;

        private readonly int _consumptionIntervalInTicks;
        private readonly int _firstConsumptionOffsetInTicks;
        private int _consumptionDurationInTicks;

        /// <summary>
        /// Invoked again on every use, so the agent count and the agents that get trait rolls
        /// reflect the moment of consumption.
        /// </summary>
        private readonly Func<IEnumerable<Agent>> _agentsFunc;

        private float _storageForRitualRatio;
        
        private readonly QuadrantId _quadrantId;

        private readonly Func<IEnumerable<SpiritualUpgradeTreeType>> _enabledTreeTypesFunc;

        /// <summary>
        /// The ritual store is not held here: these three delegates read it, increase it and
        /// decrease it in the owner's storage. The store and remove delegates each receive a
        /// positive amount.
        /// </summary>
        private readonly Func<float> _retrieveRitualStorageFunc;
        private readonly Action<float> _storeRitualStorageAction;
        private readonly Action<float> _removeRitualStorageAction;

        public MedicineDistribution(Modifiers modifiers,
            IMedicineConsumptionEffectDefinition definition,
            int consumptionIntervalInTicks,
            int firstConsumptionOffsetInTicks,
            Func<IEnumerable<Agent>> agentsFunc,
            QuadrantId quadrantId,
            Func<IEnumerable<SpiritualUpgradeTreeType>> enabledTreeTypesFunc,
            Func<float> retrieveRitualStorageFunc,
            Action<float> storeRitualStorageAction,
            Action<float> removeRitualStorageAction,
            float storageForRitualRatio = 1,
            float storageForConsumption = 0,
            float consumedAmountInCurrentPeriod = 0,
            float consumedAmountInCurrentPeriodPerAgent = 0,
            float consumedAmountTotal = 0,
            int consumptionDurationInTicks = -1)
        {
            _modifiers = modifiers;
            Definition = definition;
            _consumptionIntervalInTicks = consumptionIntervalInTicks;
            _firstConsumptionOffsetInTicks = firstConsumptionOffsetInTicks;
            _agentsFunc = agentsFunc;
            // Assigned directly, so a ratio passed in here is not clamped to 0..1, unlike one set
            // through StorageForRitualRatio.
            _storageForRitualRatio = storageForRitualRatio;
            StorageForConsumption = storageForConsumption;
            ConsumedAmountInCurrentPeriod = consumedAmountInCurrentPeriod;
            ConsumedAmountInCurrentPeriodPerAgent = consumedAmountInCurrentPeriodPerAgent;
            ConsumedAmountTotal = consumedAmountTotal;
            // A negative value (the default) means no saved counter, so one is derived as interval
            // minus first offset. For interval 24 and offset 6 it starts at 18, which leaves 6 on
            // the ConsumptionLastsInTicks countdown.
            _consumptionDurationInTicks = consumptionDurationInTicks >= 0
                ? consumptionDurationInTicks
                : consumptionIntervalInTicks - firstConsumptionOffsetInTicks;
            _quadrantId = quadrantId;
            _enabledTreeTypesFunc = enabledTreeTypesFunc;
            _retrieveRitualStorageFunc = retrieveRitualStorageFunc;
            _storeRitualStorageAction = storeRitualStorageAction;
            _removeRitualStorageAction = removeRitualStorageAction;
        }

        public IMedicineConsumptionEffectDefinition Definition { get; }
        public event ConsumedAmountInCurrentPeriodChangedHandler OnConsumedAmountInCurrentPeriodChanged;

        /// <summary>
        /// True only when the definition is enabled and the spiritual upgrade tree matching this
        /// medicine is among the currently enabled trees. It is evaluated on each access.
        /// </summary>
        public bool Enabled => Definition.Enabled
                               && _enabledTreeTypesFunc.Invoke().Contains(Definition.Type.ToSpiritualUpgradeTreeType());

        public event MedicineEffectChangedHandler OnChanged;

        public void Deliver(float amount)
        {
            // Splits by the ratio: with ratio 0.25, delivering 8 puts 2 into the ritual store and
            // 6 into consumption.
            StorageForRitual += amount * StorageForRitualRatio;
            StorageForConsumption += amount * (1 - StorageForRitualRatio);
            OnChanged?.Invoke();
        }

        public float GetForRitual(float amount)
        {
            try
            {
                // Hands out at most what the ritual store holds: asking for 5 with 3 stored
                // returns 3 and leaves 0.
                var result = Mathf.Min(amount, StorageForRitual);
                StorageForRitual -= result;
                return result;
            }
            finally
            {
                // The finally block raises OnChanged after the result is computed, and also if
                // reading or updating the store throws.
                OnChanged?.Invoke();
            }
        }

        /// <summary>
        /// Ticks left until the next consumption, counting down from the interval as the counter
        /// climbs: with interval 24 and counter 5 it is 19. The counter is reset only when
        /// consumption happens, so this value can fall below zero while none occurs.
        /// </summary>
        public int ConsumptionLastsInTicks => _consumptionIntervalInTicks - _consumptionDurationInTicks;


        public float StorageForRitual
        {
            get => _retrieveRitualStorageFunc.Invoke();
            private set
            {
                // Turns the requested absolute value into a change against the account. Going from
                // 10 to 7 gives delta -3 and removes 3; an equal value calls neither delegate.
                var delta = value - StorageForRitual;
                if (delta > 0)
                {
                    _storeRitualStorageAction.Invoke(delta);
                }
                else if (delta < 0)
                {
                    _removeRitualStorageAction.Invoke(delta * -1);
                }
            }
        }

        public float StorageForConsumption { get; private set; }
        public float ConsumedAmountInCurrentPeriod { get; private set; }
        public float ConsumedAmountInCurrentPeriodPerAgent { get; private set; }
        public float ConsumedAmountTotal { get; private set; }

        public float StorageForRitualRatio
        {
            get => _storageForRitualRatio;
            set
            {
                // Clamp01 keeps the split between 0 and 1, so setting 1.5 stores 1 and -0.2 stores
                // 0.
                _storageForRitualRatio = Mathf.Clamp01(value);
                OnChanged?.Invoke();
            }
        }

        /// <summary>
        /// Every <see cref="_consumptionIntervalInTicks"/> at round
        /// <see cref="_firstConsumptionOffsetInTicks"/>, medicine is consumed
        /// from <see cref="StorageForConsumption"/>.
        /// </summary>
        public void Tick(Tick tick)
        {
            // Incremented on every tick, before the round check, and reset to 0 only when
            // consumption actually happens.
            _consumptionDurationInTicks++;
            // With interval 24 and offset 6, rounds 6, 30 and 54 consume. An interval of zero
            // makes the modulo throw DivideByZeroException.
            if ((tick.Round - _firstConsumptionOffsetInTicks) % _consumptionIntervalInTicks == 0 && Enabled)
            {
                _consumptionDurationInTicks = 0;
                Consume();
                Modifications.NotifyChange();
            }

            OnChanged?.Invoke();
        }

        private void Consume()
        {
            var agents = _agentsFunc.Invoke();
            // Count enumerates this sequence once; the trait step calls the delegate again and
            // works on a fresh sequence.
            var numberOfAgents = agents.Count();
            if (numberOfAgents == 0)
            {
                // With no agents nothing is consumed. The period figures are reported as zero, and
                // the consumption store is kept for the next period.
                ConsumedAmountInCurrentPeriodPerAgent = 0;
                ConsumedAmountInCurrentPeriod = 0;
                Modifications.NotifyChange();
                OnConsumedAmountInCurrentPeriodChanged?.Invoke(0);
            }
            else
            {
                var storageForConsumption = StorageForConsumption;
                // The whole store is used up and split evenly. For example, 9 units among 3 agents
                // gives 3 each, and ConsumedAmountTotal grows by 9.
                var storagePerAgent = storageForConsumption / numberOfAgents;
                ConsumedAmountInCurrentPeriodPerAgent = storagePerAgent;
                ConsumedAmountInCurrentPeriod = storageForConsumption;
                ConsumedAmountTotal += storageForConsumption;
                StorageForConsumption = 0;
                Modifications.NotifyChange();
                BasicTraitConsumptionIncrease();
                OnConsumedAmountInCurrentPeriodChanged?.Invoke(storageForConsumption);
            }
        }


        private void BasicTraitConsumptionIncrease()
        {
            // Looks up the chance tables for this medicine from the spirit lodge's daily
            // consumption modifiers.
            DailyMedicineConsumptionModifiers modifiers = _modifiers.Buildings.SpiritLodge
                .DailyConsumptions.GetForMedicine(Definition.Type.ToMedicineType());

            _agentsFunc.Invoke().ForEach(agent =>
            {
                // For each agent, every basic trait gets an independent increase roll and decrease
                // roll. A trait can therefore rise and fall by one in the same consumption and end
                // unchanged.
                Enums.GetValues<BasicTraitType>().ForEach(traitType =>
                {
                    // (1) Increase: 
                    if (modifiers.GetIncreaseChanceForTrait(traitType).Evaluate())
                    {
                        agent.BasicTraits.ByType(traitType).Increase(1);
                    }

                    // (2) Decrease: 
                    if (modifiers.GetDecreaseChanceForTrait(traitType).Evaluate())
                    {
                        agent.BasicTraits.ByType(traitType).Decrease(1);
                    }
                });
            });
        }

        /// <summary>
        /// Built from the definition and the modifiers on each access rather than cached.
        /// </summary>
        public IEnumerable<IModifications> Modifications => Definition.GetModifications(_modifiers);

        /// <summary>
        /// The lambda reads ConsumedAmountInCurrentPeriodPerAgent each time it is invoked, so the
        /// definition sees each new period's value without being applied again.
        /// </summary>
        public void ApplyModification() => Definition.Apply(_modifiers, () => ConsumedAmountInCurrentPeriodPerAgent,
            _quadrantId);

        public MedicineDistributionDto ToDto()
        {
            // The ritual store is left out because it lives in the resource account. The tick
            // counter is saved so that a load resumes the countdown.
            return new MedicineDistributionDto(_storageForRitualRatio,
                StorageForConsumption, ConsumedAmountInCurrentPeriod, ConsumedAmountInCurrentPeriodPerAgent,
                ConsumedAmountTotal, _consumptionDurationInTicks);
        }
    }

    /// <summary>
    /// Serializable snapshot of one distribution's ratio, storage, consumption figures and tick
    /// counter. The fields follow the order of the MedicineDistribution constructor's optional
    /// parameters.
    /// </summary>
    [Serializable]
    public class MedicineDistributionDto
    {
        [SerializeField] private float storageForRitualRatio;
        [SerializeField] private float storageForConsumption;
        [SerializeField] private float consumedAmountInCurrentPeriod;
        [SerializeField] private float consumedAmountPerAgentInCurrentPeriod;
        [SerializeField] private float consumedAmountTotal;
        [SerializeField] private int consumptionDurationInTicks;

        public MedicineDistributionDto(float storageForRitualRatio, float storageForConsumption,
            float consumedAmountInCurrentPeriod, float consumedAmountPerAgentInCurrentPeriod,
            float consumedAmountTotal, int consumptionDurationInTicks)
        {
            this.storageForRitualRatio = storageForRitualRatio;
            this.storageForConsumption = storageForConsumption;
            this.consumedAmountInCurrentPeriod = consumedAmountInCurrentPeriod;
            this.consumedAmountPerAgentInCurrentPeriod = consumedAmountPerAgentInCurrentPeriod;
            this.consumedAmountTotal = consumedAmountTotal;
            this.consumptionDurationInTicks = consumptionDurationInTicks;
        }

        public float StorageForRitualRatio => storageForRitualRatio;
        public float StorageForConsumption => storageForConsumption;
        public float ConsumedAmountInCurrentPeriod => consumedAmountInCurrentPeriod;
        public float ConsumedAmountPerAgentInCurrentPeriod => consumedAmountPerAgentInCurrentPeriod;
        public float ConsumedAmountTotal => consumedAmountTotal;
        public int ConsumptionDurationInTicks => consumptionDurationInTicks;
    }
}

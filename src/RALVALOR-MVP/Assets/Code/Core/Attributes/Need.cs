/*
 * Represents one agent need as an integer between -3 and 3. On each tick a counter advances. When
 * it reaches the decay interval (the balancing interval times a multiplier, rounded up, at least
 * 1), the need drops by one step unless it is already at -3. Satisfy and Dissatisfy both add the
 * satisfaction offset, and full satisfaction turns Dissatisfy into Satisfy. OnValueChanged fires
 * only on real changes, and ToDto stores the value and counter so the constructor can restore
 * them.
 */
namespace RALVALOR.Core.Attributes
{
    using System.Collections.Generic;
    using RALVALOR.Core.Balancings.Agents.Needs;
    using RALVALOR.Core.Modifications;
    using RALVALOR.Core.Time;
    using UnityEngine;

    public class Need : INeed, IValue<int>, ITickable
    {
    /// <summary>
    /// SATISFIED_THRESHOLD sets both clamp bounds in Set. DISSATISFIED_THRESHOLD only sets the
    /// floor below which ticks stop decaying.
    /// </summary>
    private const int SATISFIED_THRESHOLD = 3;
    private const int DISSATISFIED_THRESHOLD = 3;

    private readonly INeedBalancing _balancing;
    private readonly AgentNeedModifiers _modifiers;
    private readonly ModificationsContext _modificationsContext;
        private int _ticksSinceLastDecrement;
        private int _value;
        public Need(NeedType type, INeedBalancing balancing, AgentNeedModifiers modifiers, ModificationsContext modificationsContext, int? value = null, int ticksSinceLastDecrement = 0)
        {
            Type = type;
            _balancing = balancing;
            _modifiers = modifiers;
            _modificationsContext = modificationsContext;
            _ticksSinceLastDecrement = ticksSinceLastDecrement;
            // This assignment bypasses Set, so a restored or start value is not clamped.
            Value = value ?? balancing.StartValue;
        }

        public NeedType Type { get; }

        public void Tick(Tick tick)
        {
            _ticksSinceLastDecrement++;

            // Example: a multiplier of 1.5 with an interval of 10 gives 15 ticks. A multiplier of
            // 0 gives 0, which the clamp raises to 1 so the modulo below never divides by zero.
            var dissatisfyInterval = Mathf.CeilToInt(_modifiers.NeedIncreaseIntervalMultiplier * _balancing.IncreaseIntervalInTicks);
            dissatisfyInterval = Mathf.Clamp(dissatisfyInterval, 1, int.MaxValue);

            if (_ticksSinceLastDecrement % dissatisfyInterval != 0) return;
            // At the floor the counter is not reset and keeps counting. After the need rises
            // again, decay waits for the next multiple of the interval.
            if (Value <= -DISSATISFIED_THRESHOLD) return;
            
            Dissatisfy();
            _ticksSinceLastDecrement = 0;
        }

        public void Satisfy(int amount = 1)
        {
            // Example: a value of 1, an amount of 1 and an offset of 1 give 3, the upper bound.
            Set(amount + Value + _modifiers.NeedSatisfactionOffset);
        }

        public void Dissatisfy(int amount = 1)
        {
            // With full satisfaction enabled, decay raises the need instead of lowering it.
            if (_modifiers.IsFullySatisfied)
            {
                Satisfy(amount);
            }
            else
            {
                // The offset also applies here. Example: a value of 0, an amount of 1 and an
                // offset of 1 leave the value at 0.
                Set(-amount + Value + _modifiers.NeedSatisfactionOffset);
            }
        }

        public void Set(int value)
        {
            Value = Mathf.Clamp(value, -SATISFIED_THRESHOLD, SATISFIED_THRESHOLD);
        }

        public bool Enabled => !_modifiers.IsDisabled;

        #region IValue<int>

        public int Value
        {
            get => _value;
            private set
            {
                var changed = _value != value;
                _value = value;

                if (changed)
                    OnValueChanged?.Invoke();
            }
        }

        public event ValueChangedHandler OnValueChanged;

        public IEnumerable<Modification> NeedIncreaseModifications =>
            _modifiers.NeedIncreaseIntervalModifications.FindAllMatching(_modificationsContext);

        public IEnumerable<Modification> NeedSatisfactionModifications =>
            _modifiers.NeedSatisfactionOffsetModifications.FindAllMatching(_modificationsContext);

        public IEnumerable<Modification> IsFullySatisfiedModification =>
            _modifiers.EnableFullSatisfactionModification.FindAllMatching(_modificationsContext);

        #endregion

        public NeedDto ToDto()
        {
            return new NeedDto(Value, _ticksSinceLastDecrement);
        }
    } 
}

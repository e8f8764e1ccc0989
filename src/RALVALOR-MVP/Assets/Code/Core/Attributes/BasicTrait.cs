/*
 * Represents one integer personality trait. Its effective Value is the stored base plus the
 * modifier offset for its type, clamped to -3..3, or forced to 0 while basic traits are disabled.
 * Value is recomputed on construction, on every tick, and whenever the disabled modifications
 * change. OnChanged is raised from the Value setter only when the effective value actually
 * differs.
 */
namespace RALVALOR.Core.Attributes
{
    using System.Collections.Generic;
    using RALVALOR.Core.Balancings.Agents.Personality;
    using RALVALOR.Core.Modifications;
    using RALVALOR.Core.Time;
    using RALVALOR.Core.Util.UniRx;
    using UniRx;
    using UnityEngine;

    public class BasicTrait : IBasicTrait, ITickable
    {
        private const int MIN = -3;
        private const int MAX = 3;

        private readonly BasicTraitType _type;
        private int _baseValue;
        private readonly AgentBasicTraitsModifiers _modifiers;
        private readonly ModificationsContext _modificationsContext;
        private int _value;

        public BasicTrait(BasicTraitType type, int baseValue, AgentBasicTraitsModifiers modifiers, ModificationsContext modificationsContext)
        {
            _type = type;
            _baseValue = baseValue;
            _modifiers = modifiers;
            _modificationsContext = modificationsContext;
            // Whenever the disabled modifications change, the trait recomputes inside the
            // modifications context and then raises OnChanged unconditionally, so listeners hear
            // this even if the value did not move.
            _modifiers.BasicTraitsDisabledModifications.OnChangedAsObservable().Subscribe(_ =>
            {
                _modificationsContext.Run(RecalculateValue);
                OnChanged?.Invoke();
            }).AddToScene();
            
            // Needed because _value starts at 0. If the computed value is also 0, the setter
            // raises nothing.
            RecalculateValue();
        }

        public void Tick(Tick tick)
        {
            RecalculateValue();
        }

        private void RecalculateValue()
        {
            Value = _baseValue + _modifiers.Get(_type).Offset;
        }

        #region IBasicTrait
        public event BasicTraitChangedHandler OnChanged;

        public int Value
        {
            get => _value;
            set
            {
                // Example: a base of 2 with an offset of 3 gives 5, which is clamped to 3.
                var limited = _modifiers.BasicTraitsDisabled ? 0 : Mathf.Clamp(value, MIN, MAX);
                if (_value == limited) return;
                
                _value = limited;
                OnChanged?.Invoke();
            }
        }

        public IEnumerable<Modification> Modifications => _modifiers.Get(_type).Modifications.FindAllMatching(_modificationsContext);

        public void Increase(int amount)
        {
            // Increase and Decrease work on the base value, not the effective one. Example: with a
            // base of 2 and an offset of -1, Increase(2) clamps the base to 3 and gives a Value of
            // 2.
            Set(_baseValue + amount);
        }

        public void Decrease(int amount)
        {
            Set(_baseValue - amount);
        }

        public void Set(int value){
            // Only values set through here are clamped. A base passed to the constructor is stored
            // as given.
            _baseValue = Mathf.Clamp(value, MIN, MAX);
            RecalculateValue();
        }
        
        public bool IsDisabled => _modifiers.BasicTraitsDisabled;
        #endregion
    }
}

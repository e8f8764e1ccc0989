/*
 * Tracks an agent's fear as a float. On each tick it reads how many ticks the agent has been
 * without light and looks up a per-tick change in a balancing table, using the last entry for
 * counts past its end. Increases are scaled by the gain multiplier, the result is added to the
 * base value, and OnValueChanged is raised. All writes go through SetValueInternal, which clamps
 * the base value to 0–100, or to 0 while fear is disabled. That method also derives Value as the
 * base plus the offset modifier, clamped the same way, inside the modifications context.
 */
namespace RALVALOR.Core.Attributes
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using RALVALOR.Core.Balancings.Agents.Fear;
    using RALVALOR.Core.Modifications;
    using RALVALOR.Core.Time;
    using UnityEngine;

    public class AgentFear : IAgentFear, IValue<float>, ITickable
    {
        private readonly AgentFearBalancing _balancing;
        private readonly AgentFearModifiers _modifiers;
        private readonly Func<int> _lightFunc;
        private readonly ModificationsContext _modificationsContext;

        public AgentFear(AgentFearBalancing balancing, AgentFearModifiers modifiers, Func<int> lightFunc, ModificationsContext modificationsContext, float baseValue)
        {
            _balancing = balancing;
            _modifiers = modifiers;
            _lightFunc = lightFunc;
            _modificationsContext = modificationsContext;
            BaseValue = baseValue;
        }

        #region Fear logic
        public void Tick(Tick tick)
        {
            UpdateFear();

            // This fires on every tick, even when UpdateFear returned early because the table is
            // empty.
            OnValueChanged?.Invoke();
        }

        private void UpdateFear()
        {
            // With an empty table there is no entry to index, so fear and Change stay as they
            // were.
            if (_balancing.LightChangeValues.Count == 0)
            {
                return;
            }

            var amountOfTicksWithoutLight = _lightFunc();
            
            // The count is used as an index and is capped at the last entry. For a table of [-2,
            // 1, 3], a count of 0 gives -2, 1 gives 1, and 7 gives 3.
            var fearChange = (amountOfTicksWithoutLight >= _balancing.LightChangeValues.Count)
                ? _balancing.LightChangeValues[_balancing.LightChangeValues.Count - 1]
                : _balancing.LightChangeValues[amountOfTicksWithoutLight];

            // fear multiplier only works with fear increase not with decrease
            if(fearChange > 0)
                fearChange *= _modifiers.FearGainMultiplier;
            
            // Change keeps the latest per-tick delta after the multiplier, separate from the
            // accumulated value.
            Change = fearChange;
            ChangeValue(Change);
        }

        public IEnumerable<Modification> FearGainModifications =>
            _modifiers.FearGainMultiplierModifications.FindAllMatching(_modificationsContext);
        #endregion

        #region IValue<float>
        public float Change { get; private set; }

        public float Value { get; private set; }

        public float BaseValue { get; private set; }


        public IEnumerable<Modification> Modifications =>
            _modifiers.FearOffsetModifications.FindAllMatching(_modificationsContext)
                .Concat(_modifiers.FearDisabledModifications.FindAllMatching(_modificationsContext));

        public event ValueChangedHandler OnValueChanged;

        /// <summary>
        /// Adds to BaseValue rather than Value, so the offset modifier is not compounded on each
        /// tick.
        /// </summary>
        public void ChangeValue(float change)
        {
            SetValueInternal(BaseValue + change);
        }

        public void SetValue(float value)
        {
            SetValueInternal(value);
        }

        /// <summary>
        /// Re-applies the clamps and the current offset to the unchanged base value, for example
        /// after modifiers change.
        /// </summary>
        public void CalculateFear()
        {
            SetValueInternal(BaseValue);
        }

        private void SetValueInternal(float value)
        {
            _modificationsContext.Run(() =>
            {
                // Disabling fear lowers the cap to 0, which also writes 0 into BaseValue, so the
                // earlier fear is not restored when fear is re-enabled.
                var max = _modifiers.FearDisabled ? 0f : 100f;

                BaseValue = Mathf.Clamp(value, 0, max);
                // Example: a base of 95 with an offset of 10 gives a Value of 100, while BaseValue
                // stays at 95.
                Value = Mathf.Clamp(BaseValue + _modifiers.FearOffset, 0, max);
            });
        }

        #endregion
        
        #region Plot
        public bool IsInTheDark => _lightFunc() == 0;
        #endregion
    }
}

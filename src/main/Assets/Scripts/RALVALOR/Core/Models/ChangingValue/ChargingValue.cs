/*
 * Keeps a float Value that moves according to how far a value callback's result lies from a
 * threshold, and it charges only on ticks where the shouldCharge callback returns true. Each such
 * tick computes a change from that distance, scaled by a separate multiplier for positive and
 * negative changes. The change is added to Value only on every ChangeEveryNthRound-th tick,
 * clamped to MinValue..MaxValue. Landing on a bound after a nonzero change raises the matching
 * event.
 */
using System;
using JetBrains.Annotations;
using RALVALOR.Core.Time;
using RALVALOR.Core.Util.Logging;
using UnityEngine;
using Logger = RALVALOR.Core.Util.Logging.Logger;

namespace RALVALOR.Core.Models.ChangingValue
{
	public class ChargingValue : IChargingValue, ITickable
	{
		public event ChargingValueMaximumReachedHandler OnMaximumReached;
		public event ChargingValueMinimumReachedHandler OnMinimumReached;

		private readonly Func<float> _valueFunc;
		private readonly int         _threshold;
		private readonly Func<float> _valueChangeMultiplier;
		private readonly Func<float> _valueChangeOffset;
		private readonly Func<float> _thresholdOffset;
		private readonly Func<bool>  _shouldChargeFunc;
		private readonly Func<float> _positiveChangeMultiplier;
		private readonly Func<float> _negativeChangeMultiplier;
		
		public ChargingValue(
			[NotNull] Func<float> valueFunc,
			int                   changeEveryNthRound,
			int                   min,
			int                   max,
			int                   threshold,
			Func<float>           valueChangeMultiplier,
			Func<float>           valueChangeOffset,
			Func<float>           thresholdOffset,
			Func<float>           positiveChangeMultiplier,
			Func<float>           negativeChangeMultiplier,
			Func<bool>            shouldCharge
		)
		{
			_valueFunc              = valueFunc;
			_threshold              = threshold;
			ChangeEveryNthRound     = changeEveryNthRound;
			MinValue                = min;
			MaxValue                = max;
			_valueChangeMultiplier  = valueChangeMultiplier;
			_valueChangeOffset      = valueChangeOffset;
			_thresholdOffset        = thresholdOffset;
			_shouldChargeFunc       = shouldCharge;
			_positiveChangeMultiplier = positiveChangeMultiplier;
			_negativeChangeMultiplier = negativeChangeMultiplier;
		}	
		
		public float Value { get; set; }
		
		private float _change;
		/// <summary>
		/// Reads as 0 whenever charging is switched off, even though the last computed _change is
		/// kept.
		/// </summary>
		public float Change
		{
			get
			{
				if (!_shouldChargeFunc())
				{
					return 0;
				}

				return _change;
			}
		}
		
		public int MinValue { get; }
		public int MaxValue { get; }
		public int ChangeEveryNthRound { get; }

		public void SetValueToMin(bool triggerEvent = false)
		{
			Value = MinValue;

			if (triggerEvent)
			{
				OnMinimumReached?.Invoke();
			}
		}

		public void SetValueToMax(bool triggerEvent = false)
		{
			Value = MaxValue;

			if (triggerEvent)
			{
				OnMaximumReached?.Invoke();
			}
		}

		public void Tick(Tick tick)
		{
			if (!_shouldChargeFunc())
			{
				return;
			}
			// calculate change
			var averageTensionThreshold = Mathf.Clamp(_threshold + _thresholdOffset(), MinValue, MaxValue);
			
			var distanceFromThreshold = _valueFunc() - averageTensionThreshold;

			_change = distanceFromThreshold * _valueChangeMultiplier() + _valueChangeOffset();

			var valueChangeMultiplier = (_change > 0) ? _positiveChangeMultiplier() : _negativeChangeMultiplier();

			_change *= valueChangeMultiplier;

			// apply change every nth tick
			if (!tick.IsNthRound(ChangeEveryNthRound))
			{
				return;
			}
			
			Value = Mathf.Clamp(Value + Change, MinValue, MaxValue);
			
			if (Change == 0)
			{
				return;
			}
			
			// While Value stays at a bound and the change still points past it, the event fires
			// again on every applying tick.
			if (Mathf.Abs(Value - MaxValue) < 0.0000001f)
			{
				OnMaximumReached?.Invoke();
			} 
			else if (Mathf.Abs(Value - MinValue) < 0.0000001f)
			{
				OnMinimumReached?.Invoke();
			}
		}
	}
}

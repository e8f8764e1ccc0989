/*
 * Rolls random disappearance chances for one agent on a fixed tick interval and reports a success
 * through the supplied callback. Each check reads the chance for every RandomDisappearanceType
 * from AgentDisappearingModifiers through GetProbability and rolls it with Evaluate. A type that
 * succeeds is turned into a DisappearingReason by ToDisappearingReason and passed to the action.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Balancings.Agents.Disappearing;
using RALVALOR.Core.Time;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.Randomness;

namespace RALVALOR.Core.Models.Agents.RandomDisappearing
{
	public class AgentRandomDisappearance : IAgentRandomDisappearance, ITickable
	{
		/// <summary>
		/// Built once for all instances from every value of the enum; a value other than the three
		/// mapped in GetProbability gets probability 0.
		/// </summary>
		private static readonly ISet<RandomDisappearanceType> RandomDisappearanceTypes = Enums
			.GetValues<RandomDisappearanceType>()
			.ToHashSet();

		private readonly int _checkIntervalInTicks;
		private readonly Action<DisappearingReason> _disappearAction;
		private readonly AgentDisappearingModifiers _modifiers;
		/// <summary>
		/// Set once a reason has been reported; Tick checks it after each type so the loop ends
		/// right after a success.
		/// </summary>
		private bool _hasDisappearedThisTick;

		public AgentRandomDisappearance(int checkIntervalInTicks, Action<DisappearingReason> disappearAction, AgentDisappearingModifiers modifiers)
		{
			_checkIntervalInTicks = checkIntervalInTicks;
			_disappearAction = disappearAction;
			_modifiers = modifiers;
		}

		public void Tick(Tick tick)
		{
			// Only ticks that IsNthRound accepts for the interval roll any chance; all other ticks
			// return at once.
			if (!tick.IsNthRound(_checkIntervalInTicks))
			{
				return;
			}

			foreach (RandomDisappearanceType randomDisappearanceType in RandomDisappearanceTypes)
			{
				HandleDisappearanceType(randomDisappearanceType);
				// Returning here means at most one reason is reported in a single pass, even when
				// several chances would have succeeded.
				if (_hasDisappearedThisTick)
				{
					return;
				}
			}
		}

		private void HandleDisappearanceType(RandomDisappearanceType randomDisappearanceType)
		{
			var probability = randomDisappearanceType.GetProbability(_modifiers);
			if (probability.Evaluate())
			{
				DisappearingReason reason = randomDisappearanceType.ToDisappearingReason();
				_disappearAction.Invoke(reason);
				_hasDisappearedThisTick = true;
			}
		}
	}

	public static class RandomDisappearanceTypeExtensions
	{
		public static float GetProbability(this RandomDisappearanceType randomDisappearanceType, AgentDisappearingModifiers disappearingModifiers)
		{
			// A type without a mapped modifier falls back to 0.
			return randomDisappearanceType switch
			{
				RandomDisappearanceType.Default => disappearingModifiers.RandomDefaultDisappearingChance,
				RandomDisappearanceType.Starvation => disappearingModifiers.RandomStarvationDisappearingChance,
				RandomDisappearanceType.Sickness => disappearingModifiers.RandomSicknessDisappearingChance,
				_ => 0
			};
		}

		public static DisappearingReason ToDisappearingReason(this RandomDisappearanceType randomDisappearanceType)
		{
			// Sickness is reported as DiedOfSickness; an unmapped type throws here, although
			// GetProbability gives it 0.
			return randomDisappearanceType switch
			{
				RandomDisappearanceType.Default => DisappearingReason.Default,
				RandomDisappearanceType.Starvation => DisappearingReason.Starvation,
				RandomDisappearanceType.Sickness => DisappearingReason.DiedOfSickness,
				_ => throw new ArgumentOutOfRangeException(nameof(randomDisappearanceType), randomDisappearanceType, null)
			};
		}
	}
}

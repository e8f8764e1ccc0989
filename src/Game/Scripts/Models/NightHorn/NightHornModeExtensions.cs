/*
 * Maps each night horn mode to two flags: whether a change in that mode plays the horn sound, and
 * whether it grants the perk. A value outside the four listed modes throws.
 */
using System;

namespace RALVALOR.Core.Models.NightHorn
{
	public static class NightHornModeExtensions
	{
		public static bool PlayNightHornSound(this NightHornMode mode)
			=> mode switch
			{
				NightHornMode.Manual => true,
				NightHornMode.Auto => true,
				NightHornMode.Restore => false,
				NightHornMode.Initial => false,
				_ => throw new ArgumentOutOfRangeException(nameof(mode), mode, null)
			};
		
		/// <summary>
		/// Unlike the sound, Initial mode grants the perk; Restore does neither.
		/// </summary>
		public static bool ActivatePerk(this NightHornMode mode)
			=> mode switch
			{
				NightHornMode.Manual => true,
				NightHornMode.Auto => true,
				NightHornMode.Restore => false,
				NightHornMode.Initial => true,
				_ => throw new ArgumentOutOfRangeException(nameof(mode), mode, null)
			};
	}
}

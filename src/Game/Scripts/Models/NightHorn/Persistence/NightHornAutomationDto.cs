/*
 * Serializable snapshot of the automation settings: whether automation is on, plus its start and
 * end hours. The values are held in private serialized fields behind read-only properties.
 */
using System;
using RALVALOR.Core.Persistence;
using UnityEngine;

namespace RALVALOR.Core.Models.NightHorn
{
	[Serializable]
	public class NightHornAutomationDto : IDto
	{
		[SerializeField] private bool enabled;
		[SerializeField] private int startHour;
		[SerializeField] private int endHour;
		
		public bool Enabled => enabled;
		public int StartHour => startHour;
		public int EndHour => endHour;

		public NightHornAutomationDto(bool enabled, int startHour, int endHour)
		{
			this.enabled = enabled;
			this.startHour = startHour;
			this.endHour = endHour;
		}

		/// <summary>
		/// Leaves enabled false and both hours at 0.
		/// </summary>
		public NightHornAutomationDto() { }
	}
}

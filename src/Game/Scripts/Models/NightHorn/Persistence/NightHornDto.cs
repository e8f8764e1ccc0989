/*
 * Serializable snapshot of the night horn status, held in a private serialized field and exposed
 * read-only.
 */
using System;
using RALVALOR.Core.Persistence;
using UnityEngine;

namespace RALVALOR.Core.Models.NightHorn
{
	[Serializable]
	public class NightHornDto : IDto
	{
		[SerializeField] private NightHornStatus status;
		
		public NightHornStatus Status => status;

		public NightHornDto(NightHornStatus status)
		{
			this.status = status;
		}

		public NightHornDto() { }
	}
}

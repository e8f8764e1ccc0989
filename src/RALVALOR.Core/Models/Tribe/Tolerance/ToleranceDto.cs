/*
 * A serializable record holding only a tolerance base value; Tolerance.ToDto fills it from
 * BaseValue.
 */
using System;
using RALVALOR.Core.Persistence;
using UnityEngine;

namespace RALVALOR.Core.Models.Tribe.Tolerance {
	[Serializable]
	public class ToleranceDto : IDto {
		[SerializeField]
		private int value;
		public int Value => value;
		
		public ToleranceDto() {
			// Zero-arg ctor needed for serialization
		}
		

		public ToleranceDto(int value) {
			this.value = value;
		}
	}
}

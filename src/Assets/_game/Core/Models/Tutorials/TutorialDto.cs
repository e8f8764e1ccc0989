/*
 * Serializable save record of one tutorial's progress: its id, whether it is active, and the index
 * of its current step.
 */
using System;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Persistence;
using UnityEngine;

namespace RALVALOR.Core.Models.Tutorials {
	[Serializable]
	public class TutorialDto : IDto<TutorialId> {
		[SerializeField]
		private TutorialId id;

		[SerializeField]
		private bool active;

		[SerializeField]
		private int currentStepIndex;
		
		
		public TutorialDto() {
			// Zero-arg ctor needed for serialization
		}


		/// <summary>
		/// The fields have only getters, so a changed state needs a new DTO.
		/// </summary>
		public TutorialDto(TutorialId id, bool active, int currentStepIndex) {
			this.id = id;
			this.active = active;
			this.currentStepIndex = currentStepIndex;
		}

		public TutorialId Id => id;
		public bool Active => active;
		public int CurrentStepIndex => currentStepIndex;
	}
}

/*
 * Declares the serializable base that tutorial step definitions share: subclasses supply the step
 * id and conditions, and an enabled flag set in the inspector decides whether the step counts.
 */
using System.Collections.Generic;
using RALVALOR.Core.Models.Tutorials.Conditions;
using RALVALOR.Core.Models.Tutorials.Definitions;
using UnityEngine;
using UnityEngine.Localization;

namespace RALVALOR.Core.Models.Tutorials.Definitions {
	[System.Serializable]
	public abstract class TutorialStepDefinition : ITutorialStepDefinition {
		[SerializeField]
		private bool enabled = true;
		public abstract TutorialStepId StepId { get; }
		public abstract IList<ITutorialStepCondition> Conditions { get; }
		public bool IsEnabled => enabled;
	}
}

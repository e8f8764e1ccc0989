/*
 * Step that only shows text and has no completion conditions.
 */
using System.Collections.Generic;
using RALVALOR.Core.Models.Tutorials.Conditions;
using UnityEngine;
using UnityEngine.Localization;
using SerializeReferenceEditor.Scripts;

namespace RALVALOR.Core.Models.Tutorials.Definitions {
		[System.Serializable]
		[SRName("TextOnly")]
		public class TutorialStepTextOnlyDefinition : TutorialStepDefinition {

				[SerializeField]
				private TutorialStepId stepId;
				public override TutorialStepId StepId => stepId;

				/// <summary>
				/// Returns a new empty list each time, so TutorialStep.AllConditionsFulfilled is
				/// true at once.
				/// </summary>
				public override IList<ITutorialStepCondition> Conditions => new List<ITutorialStepCondition>();
		}
}

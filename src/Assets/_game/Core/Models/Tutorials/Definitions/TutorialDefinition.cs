/*
 * Tutorial asset editable in Unity that holds an id, an enabled flag and an ordered list of step
 * definitions of varied kinds.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Tutorials.Conditions;
using UnityEngine;
using UnityEngine.Localization;
using SerializeReferenceEditor.Scripts;

namespace RALVALOR.Core.Models.Tutorials.Definitions {
	
	[CreateAssetMenu(menuName = "RALVALOR/Tutorial")]
	public class TutorialDefinition : ScriptableObject, ITutorialDefinition {

		[SerializeField]
		private TutorialId id;

		[SerializeField]
		private bool enabled;

		/// <summary>
		/// SerializeReference lets this list hold instances of different TutorialStepDefinition
		/// subclasses.
		/// </summary>
		[SerializeReference, SR(typeof(TutorialStepDefinition))]
		private List<TutorialStepDefinition> steps = new List<TutorialStepDefinition>();
		/// <summary>
		/// Filtered on each enumeration, so disabled steps never appear in Steps.
		/// </summary>
		public IEnumerable<ITutorialStepDefinition> Steps => steps.Where(step => step.IsEnabled);
		public bool IsEnabled => enabled;
		public TutorialId Id => id;
	}
}

/*
 * Inspector-configured step that completes once a set number of buildings of a given type exist,
 * through one building condition.
 */
using SerializeReferenceEditor.Scripts;
using System;
using System.Collections.Generic;
using RALVALOR.Core.Models.Tutorials.Conditions;
using UnityEngine;
using UnityEngine.Localization;
using JetBrains.Annotations;
using RALVALOR.Core.Models.Buildings;

namespace RALVALOR.Core.Models.Tutorials.Definitions {
	
		[Serializable]
		[SRName("BuildingCondition")]
		public class TutorialStepBuildingConditionDefinition : TutorialStepDefinition {

			[SerializeField]
			private TutorialStepId stepId;
			
			[SerializeField]
			private BuildingType type; 
			
			[SerializeField]
			private int count;

			private IList<ITutorialStepCondition> _conditions;

			public override TutorialStepId StepId => stepId;
			/// <summary>
			/// Created on first access and cached, so TutorialStep reads the same condition
			/// instance it initialized and that receives count updates.
			/// </summary>
			public override IList<ITutorialStepCondition> Conditions => _conditions ?? (_conditions = new List<ITutorialStepCondition>{new TutorialStepBuildingCondition(type, count)});
		}
}

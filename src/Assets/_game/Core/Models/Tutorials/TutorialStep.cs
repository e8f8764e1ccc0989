/*
 * Runtime step built from a definition and its position. It exposes the definition's conditions
 * and whether all of them are fulfilled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using RALVALOR.Core.Models.Tutorials.Conditions;
using RALVALOR.Core.Models.Tutorials.Definitions;
using UniRx;

namespace RALVALOR.Core.Models.Tutorials {
	[PublicAPI]
	public class TutorialStep : ITutorialStep {
		private readonly ITutorialStepDefinition _definition;

		public int Index { get; }
		public TutorialStepId Id => _definition.StepId;
		public IList<ITutorialStepCondition> Conditions => _definition.Conditions;
		/// <summary>
		/// True for a step without conditions, because All over an empty list is true.
		/// </summary>
		public bool AllConditionsFulfilled => Conditions.All(c => c.IsFulfilled);

		
		public TutorialStep(ITutorialStepDefinition definition, int index) {
			Index = index;
			_definition = definition;
		}


		public IDisposable Initialize(ITutorialContext context) {
			// Collects each condition's subscription so that one Dispose stops updates for every
			// condition.
			var disposables = new CompositeDisposable();
			foreach (var condition in Conditions) {
				condition.Initialize(context).AddTo(disposables);
			}
			return disposables;
		}
	}
}

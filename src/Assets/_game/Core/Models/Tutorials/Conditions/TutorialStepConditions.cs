/*
 * Tracks how many buildings of one type exist against a required count. The count is updated from
 * the context's stream, and each update raises OnChanged.
 */
using System;
using RALVALOR.Core.Models.Buildings;
using UniRx;

namespace RALVALOR.Core.Models.Tutorials.Conditions {
	public class TutorialStepBuildingCondition : ITutorialStepCondition {

		private int _actualCount;

		public BuildingType Type { get; }
		public int RequiredCount { get; }
		public int ActualCount {
			get => _actualCount;
			// Raises OnChanged on every assignment, even when the count has not changed.
			private set {
				_actualCount = value;
				OnChanged?.Invoke();
			}
		}

		/// <summary>
		/// With RequiredCount 3, a count of 2 is unfulfilled and a count of 3 or more is fulfilled.
		/// </summary>
		public bool IsFulfilled => ActualCount >= RequiredCount;

		public event TutorialStepConditionChangedHandler OnChanged;


		public TutorialStepBuildingCondition(BuildingType type, int requiredCount) {
			Type = type;
			RequiredCount = requiredCount;
		}


		public IDisposable Initialize(ITutorialContext context) {
			return context.GetBuildingsCount(Type).Subscribe(count => ActualCount = count);
		}
	}
}

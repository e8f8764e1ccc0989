/*
 * Keeps one selected building in step with the Selected tag. Initialize subscribes to tag
 * additions on every building, so adding Selected anywhere goes through SetSelection. SetSelection
 * moves the tag off the old building, stores the new one and raises OnBuildingSelectedChanged.
 * Next and previous navigation only tags the found building and relies on that subscription, so
 * Initialize must run first.
 */
using NaughtyAttributes;
using System;
using System.Linq;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.UniRx;
using UniRx;
using UnityEngine;
using Zenject;

namespace RALVALOR.Core.Models.Buildings
{
	public class SelectedBuildingService : IInitializable, ISelectedBuildingService
	{
		private readonly IBuildingService _buildingService;

		private IBuilding _selectedBuilding;

		public event BuildingSelectedHandler OnBuildingSelectedChanged;

		[Inject]
		public SelectedBuildingService(IBuildingService buildingService)
		{
			_buildingService = buildingService;
		}

		public Optional<IBuilding> SelectedBuilding => Optional.Of(_selectedBuilding);


		public void Initialize()
		{
			_buildingService
				.Observe(building => building.Tags.OnTagAddedAsObservable()
					.Where(tag => tag == Tag.Selected)
					.Select(_ => building)).Subscribe(SetSelection).AddToScene();

			_buildingService
				.OnBuildingDestroyedAsObservable()
				.Subscribe(building =>
				{
					// Clearing here keeps the field from holding a building the service has
					// destroyed.
					if (building.Equals(_selectedBuilding))
					{
						ClearSelection();
					}
				}).AddToScene();
		}

		public void ClearSelection()
		{
			SetSelection(null);
		}

		public void SelectNext()
		{
			if (_selectedBuilding != null)
			{
				SelectNext(_selectedBuilding);
			}
		}

		public void SelectPrevious()
		{
			if (_selectedBuilding != null)
			{
				SelectPrevious(_selectedBuilding);
			}
		}

		public KeyCode SelectNextHotKey => KeyCode.K;

		public KeyCode SelectPreviousHotKey => KeyCode.J;

		private void SetSelection(IBuilding value)
		{
			var oldValue = _selectedBuilding;

			if (!(Equals(value, oldValue)))
			{
				if (oldValue != null)
				{
					oldValue.Tags.Remove(Tag.Selected);
				}

				// The field is set before the tag is added, so if adding the tag calls
				// SetSelection again through the subscription, the Equals check stops it.
				_selectedBuilding = value;

				if (value != null)
				{
					value.Tags.Add(Tag.Selected);
				}

				OnBuildingSelectedChanged?.Invoke(oldValue, value);
			}
		}

		private void SelectNext(IBuilding building)
		{
			if (_buildingService.Count <= 1)
			{
				return;
			}

			var list = _buildingService.GetBuildingsOfType<IBuilding>().ToList();

			SelectNextOrPrevious(building, list, type => type.Next());
		}

		private void SelectPrevious(IBuilding building)
		{
			if (_buildingService.Count <= 1)
			{
				return;
			}

			// Reversing the list turns the first match after the current building into the nearest
			// match before it.
			var list = _buildingService.GetBuildingsOfType<IBuilding>().Reverse().ToList();

			SelectNextOrPrevious(building, list, type => type.Previous());
		}

		private void SelectNextOrPrevious(IBuilding building, System.Collections.Generic.IList<IBuilding> buildings,
			Func<BuildingType, BuildingType> buildingTypeFunc)
		{
			var buildingType = building.Type;

			// The first pass scans only past the current building for its own type, and later
			// passes step the type and scan the whole list. With A(X), B(Y), C(X) and C current,
			// nothing follows C, so X's next type is searched from the start.
			for (var onlyAfterCurrent = true;
				!TryToSelectNext(buildings, building, buildingType, onlyAfterCurrent);
				buildingType = buildingTypeFunc(buildingType), onlyAfterCurrent = false)
			{
			}
		}

		private bool TryToSelectNext(System.Collections.Generic.IEnumerable<IBuilding> buildings, IBuilding current, BuildingType type,
			bool onlyAfterCurrent)
		{
			var start = !onlyAfterCurrent;

			foreach (var building in buildings)
			{
				if (start && building.Type == type)
				{
					// Adding the tag fires the Initialize subscription, which calls SetSelection.
					building.Tags.Add(Tag.Selected);
					return true;
				}

				if (building == current)
				{
					start = true;
				}
			}

			return false;
		}
	}
}

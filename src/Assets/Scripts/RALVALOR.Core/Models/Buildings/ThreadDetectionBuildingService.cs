/*
 * Wraps another building service and forwards every member to it. Before each placement or query
 * it marks the call with a label on a detector created for the IBuildingService type. Count,
 * Observe and the destroyed event pass through unmarked. Event handlers are attached directly to
 * the wrapped service.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Util;

namespace RALVALOR.Core.Models.Buildings
{
	public class ThreadDetectionBuildingService : IBuildingService
	{
		private readonly IBuildingService _buildingService;

		private readonly ThreadDetector _threadDetector = new ThreadDetector(typeof(IBuildingService));

		public ThreadDetectionBuildingService(IBuildingService buildingService)
		{
			_buildingService = buildingService;
		}

		public event BuildingDestroyedHandler OnBuildingDestroyed
		{
			// Subscriptions go straight to the wrapped service, and this wrapper keeps no handler
			// list of its own.
			add => _buildingService.OnBuildingDestroyed += value;
			remove => _buildingService.OnBuildingDestroyed -= value;
		}

		public int Count => _buildingService.Count;

		public IObservable<TValue> Observe<TValue>(Func<IBuilding, IObservable<TValue>> observeFunc)
		{
			return _buildingService.Observe(observeFunc);
		}

		public T PlaceBuilding<T>(Position center, QuadrantId quadrantId = QuadrantId.Center, int? id = null) where T : Building
		{
			_threadDetector.Mark("PlaceBuilding-1");

			return _buildingService.PlaceBuilding<T>(center, quadrantId, id);
		}

		public T PlaceBuildingUnconditionally<T>(Position center, QuadrantId quadrantId = QuadrantId.Center, int? id = null) where T : Building
		{
			// This method shares the PlaceBuilding-1 label with the conditional placement, so the
			// detector cannot tell the two apart.
			_threadDetector.Mark("PlaceBuilding-1");

			return _buildingService.PlaceBuildingUnconditionally<T>(center, quadrantId, id);
		}

		public void PlaceBuilding<T>(T building, bool skipChecks = false) where T : IBuilding
		{
			_threadDetector.Mark("PlaceBuilding-2");

			_buildingService.PlaceBuilding(building, skipChecks);
		}

		public void PlaceBuilding<T>(T building) where T : IBuilding
		{
			_threadDetector.Mark("PlaceBuilding-2");

			// This overload is the skipChecks = false case of the one above and shares its label.
			_buildingService.PlaceBuilding(building, false);
		}

		public void ForEach(Action<IBuilding> action)
		{
			_threadDetector.Mark("ForEach");

			_buildingService.ForEach(action);
		}

		public  IEnumerable<T> GetBuildingsOfType<T>() where T : IBuilding
		{
			// The mark happens when this method is called, not when the returned sequence is
			// enumerated, because this method is not an iterator.
			_threadDetector.Mark("GetBuildingsOfType");

			return _buildingService.GetBuildingsOfType<T>();
		}

		public  IEnumerable<T> GetDestroyableBuildingsOfType<T>() where T : IBuilding
		{
			_threadDetector.Mark("GetDestroyableBuildingsOfType");

			return _buildingService.GetDestroyableBuildingsOfType<T>();
		}

		public int CountBuildingsOfType(BuildingType buildingType)
		{
			_threadDetector.Mark("CountBuildingsOfType");

			return _buildingService.CountBuildingsOfType(buildingType);
		}

		public IEnumerable<IBuilding> GetBuildingsInQuadrant(QuadrantId quadrantId)
		{
			_threadDetector.Mark("GetBuildingsInQuadrant");

			return _buildingService.GetBuildingsInQuadrant(quadrantId);
		}
	}
}

/*
 * Registry of placed buildings: it counts them, filters them by type, destroyability or quadrant,
 * iterates them, places new ones and raises OnBuildingDestroyed. Observe takes a function from one
 * building to an IObservable<TValue> and returns a single IObservable<TValue>.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Models.Quadrants;

namespace RALVALOR.Core.Models.Buildings
{
    public interface IBuildingService
    {
        event BuildingDestroyedHandler OnBuildingDestroyed;
        int Count { get; }
        IObservable<TValue> Observe<TValue>(Func<IBuilding, IObservable<TValue>> observeFunc);
        T PlaceBuilding<T>(Position center, QuadrantId quadrantId = QuadrantId.Center, int? id = null) where T : Building;
        T PlaceBuildingUnconditionally<T>(Position center, QuadrantId quadrantId = QuadrantId.Center, int? id = null) where T : Building;
        /// <summary>
        /// Unlike the Position-based overloads, this one takes an existing instance, constrains T
        /// only to IBuilding rather than Building, and leaves skipChecks false when omitted.
        /// </summary>
        void PlaceBuilding<T>(T building, bool skipChecks = false) where T : IBuilding;
        void ForEach(Action<IBuilding> action);
        IEnumerable<T> GetBuildingsOfType<T>() where T : IBuilding;
        IEnumerable<T> GetDestroyableBuildingsOfType<T>() where T : IBuilding;
        int CountBuildingsOfType(BuildingType buildingType);
        IEnumerable<IBuilding> GetBuildingsInQuadrant(QuadrantId quadrantId);
    }
}

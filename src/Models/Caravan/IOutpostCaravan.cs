/*
 * An outpost caravan that is given an observable of buildings placed in quadrants, has a nullable
 * fire position, and can move its resources into a quadrant's storage.
 */
using System;
using JetBrains.Annotations;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Quadrants;

namespace RALVALOR.Core.Models.Caravan
{
    public interface IOutpostCaravan : ICaravan
    {
        void InitializeDependencies(IObservable<IBuilding> outpostFirePlacedInQuadrant);
        [CanBeNull]
        Position? FirePosition { get; }
        void TransferResourcesToStorage(QuadrantId quadrantId);
    }
}

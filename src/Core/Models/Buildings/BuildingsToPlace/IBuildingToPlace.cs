/*
 * Describes a placement model for one building type: fixed rules from its definition, live costs
 * and refund, and flags that together decide CanBePlaced. InitializeDependencies wires the model
 * to game-event streams and returns the subscriptions; OnChanged fires when a derived value
 * changes.
 */
#pragma warning disable 0067

using System;
using System.Collections.Generic;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Models.Acts;
using RALVALOR.Core.Models.Quadrants;
using UniRx;

namespace RALVALOR.Core.Models.Buildings.BuildingsToPlace
{
    public interface IBuildingToPlace
    {
        bool OutpostMustHaveBeenUnlockedFulfilled { get; }

        bool NotAtLimit { get; }

        event ChangedHandler OnChanged;

        BuildingType Type { get; }

        IList<BuildingType> Requires { get; }

        int Limit { get; }

        IResources Costs { get; }

        IResources Refund { get; }

        IEnumerable<Modification> DisablingModifications { get; }

        bool HasLimit { get; }

        bool ComingSoon { get; }

        bool MustBeInOutpost { get; }

        bool MustBePlacedInCenter { get; }

        bool IsVisible { get; }

        /// <summary>
        /// Null when there is no act gate or it is already met or ignored; otherwise the act that
        /// is still required.
        /// </summary>
        ActId? RequiresAct { get; }
        IEnumerable<Modification> CostsModifications { get; }

        bool CanBePlaced { get; }
        IDisposable InitializeDependencies(
            IObservable<QuadrantId> buildingOfSameTypePlaced,
            IObservable<QuadrantId> buildingOfSameTypeDestroyed,
            IObservable<Unit> buildingOfAnyTypePlaced,
            IObservable<ActId> currentActChanged,
            IObservable<QuadrantId> quadrantChanged,
            IObservable<IQuadrant> quadrantStatusChanged);

    }
}

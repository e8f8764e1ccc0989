/*
 * Wraps caravan and caravan-service events as UniRx observables and declares the caravan members
 * for quadrant, current movement, movement control and explore radius. Each FromEvent wrapper adds
 * its handler when subscribed and removes it when that subscription is disposed. The service-level
 * streams build on the per-caravan ones through Observe over the service's caravan collection.
 * OnAgentsChangedAsObservable also starts with the agent list read when the method is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using RALVALOR.Core.BehaviourTree;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.AnimationFrame;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Pathfinding;
using RALVALOR.Core.Time;
using RALVALOR.Core.Util.Collections;
using RALVALOR.Core.Util.UniRx;
using UniRx;
using UnityEngine;

namespace RALVALOR.Core.Models.Caravan
{
    public static class CaravanExtensions
    {
        public static IObservable<ICaravan> OnArrivedAtDestinationAsObservable(this ICaravan caravan)
        {
            // The first lambda adapts UniRx's single-argument callback to the caravan's event
            // delegate type, so each raised event becomes one OnNext carrying the arriving
            // caravan.
            return Observable.FromEvent<CaravanArrivedAtDestinationHandler, ICaravan>(
                h => (c => h(c)),
                h => caravan.OnArrivedAtDestination += h,
                h => caravan.OnArrivedAtDestination -= h
            );
        }
        
        public static IObservable<Tuple<ICaravan, CaravanStatus>> OnStatusChangedAsObservable(this ICaravan caravan)
        {
            return Observable.FromEvent<OnStatusChangedHandler, Tuple<ICaravan, CaravanStatus>>(
                h => ((c, status) => h(Tuple.Create(c, status))),
                h => caravan.OnStatusChanged += h,
                h => caravan.OnStatusChanged -= h
            );
        }

        public static IObservable<ICaravan> OnDestroyedAsObservable(this ICaravan caravan)
        {
            return Observable.FromEvent<CaravanDestroyedHandler, ICaravan>(
                h => c => h(c),
                h => caravan.OnDestroyed += h,
                h => caravan.OnDestroyed -= h
                );
        }

        public static IObservable<IReadOnlyList<Agents.Agent>> OnAgentsChangedAsObservable(this ICaravan subject)
        {
            return Observable.FromEvent<CaravanAgentsChangedHandler, IReadOnlyList<Agents.Agent>>(
                h => agents => h(agents),
                h => subject.OnCaravanAgentsChanged += h,
                h => subject.OnCaravanAgentsChanged -= h
            ).StartWith(subject.Agents);
        }
    }

    public static class CaravanServiceExtensions
    {
        public static IObservable<ICaravan> OnCaravanCreatedAsObservable(this ICaravanService caravanService)
        {
            return Observable.FromEvent<CaravanCreatedHandler, ICaravan>(
                h => m => h(m),
                h => caravanService.OnCaravanCreated += h,
                h => caravanService.OnCaravanCreated -= h);
        }

        public static IObservable<ICaravan> OnCaravanDestroyedAsObservable(this ICaravanService caravanService)
        {
            // Observe, from the project's UniRx helpers, is given a selector that maps each
            // caravan in Caravans to its own destruction stream.
            return caravanService.Caravans.Observe(caravan => caravan.OnDestroyedAsObservable());
        }

        public static IObservable<Tuple<ICaravan, Movement>> OnCaravanMovedWithoutCurrentAsObservable(this ICaravanService caravanService)
        {
            // Each movement is paired with the caravan whose stream produced it, so subscribers
            // know which caravan moved.
            return caravanService.Caravans.Observe(caravan => caravan.OnMovedAsObservable()
                .Select(m => Tuple.Create(caravan, m)));
        }
    }
    
    public partial interface ICaravan : ISubject, ITickable, IIdentifiable
    {
        QuadrantId QuadrantId { get; }
        [CanBeNull]
        Movement? CurrentMovement { get; }
        void PrepareToMove();
        void StartMoving();
        void StopMoving();
        int ExploreRadius { get; }
    }
}

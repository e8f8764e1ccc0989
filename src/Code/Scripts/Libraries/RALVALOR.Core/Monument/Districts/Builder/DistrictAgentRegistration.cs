/*
 * Holds the district's registered worker agents and the ids of the workers currently acting as
 * builders. Workers are stored as Agent objects, while builders are looked up by id. An id must
 * belong to a registered worker before it can become a builder. Unregistering a worker also
 * removes it as a builder. OnBuilderRegistered fires after each successful builder registration,
 * and the extension exposes it as an observable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Agents;
using UniRx;

namespace RALVALOR.Core.Models.Monument.Districts.BuilderRegistration
{
    /// <inheritdoc cref="IDistrictAgentRegistration"/>
    public class DistrictAgentRegistration : IDistrictAgentRegistration
    {
        public event OnBuilderRegisteredHandler OnBuilderRegistered;

        public ISet<Agent> Workers { get; } = new HashSet<Agent>();
        public ISet<int> ActiveBuilderIds { get; } = new HashSet<int>();

        /// <summary>
        /// Throws if the same agent is already in the set.
        /// </summary>
        public void RegisterWorker(Agent worker)
        {
            if (Workers.Contains(worker))
            {
                throw new Exception($"{worker} is already registered as a worker");
            }

            Workers.Add(worker);
        }

        /// <summary>
        /// Builder status is removed first, so ActiveBuilderIds never keeps an id whose worker has
        /// gone.
        /// </summary>
        public void UnregisterWorker(Agent worker)
        {
            if (!Workers.Contains(worker))
            {
                throw new Exception($"{worker} is not registered as a worker");
            }

            if (IsRegisteredAsBuilder(worker.Id))
            {
                UnregisterBuilder(worker.Id);
            }
            Workers.Remove(worker);
        }

        public bool IsRegisteredAsWorker(Agent worker)
        {
            return IsRegisteredAsWorker(worker.Id);
        }

        /// <summary>
        /// Matches by Id with a linear scan over Workers, not by Agent equality.
        /// </summary>
        private bool IsRegisteredAsWorker(int workerId)
        {
            return Workers.Any(worker => worker.Id == workerId);
        }

        /// <summary>
        /// Throws unless a worker with this id exists and the id is not already a builder. The
        /// event fires only after the id has been added.
        /// </summary>
        public void RegisterBuilder(int builderId)
        {
            if (!IsRegisteredAsWorker(builderId))
            {
                throw new Exception(
                        "Cannot make agent a builder as they are not registered as a worker. RegisterWorker must first be called.");
            }

            if (ActiveBuilderIds.Contains(builderId))
            {
                throw new Exception($"Agent {builderId} is already registered as a builder");
            }

            ActiveBuilderIds.Add(builderId);
            OnBuilderRegistered?.Invoke(builderId);
        }

        /// <summary>
        /// Throws if the id is not a builder. The worker registration is left in place.
        /// </summary>
        public void UnregisterBuilder(int builderId)
        {
            if (!ActiveBuilderIds.Contains(builderId))
            {
                throw new Exception($"Agent {builderId} is not registered as a builder");
            }

            ActiveBuilderIds.Remove(builderId);
        }

        public bool IsRegisteredAsBuilder(int builderId)
        {
            return ActiveBuilderIds.Contains(builderId);
        }
    }

    /// <summary>
    /// Extensions for <see cref="IDistrictAgentRegistration"/>
    /// </summary>
    public static class DistrictAgentRegistrationExtensions
    {
        /// <summary>
        /// Each raised builder id is pushed to subscribers; disposing the subscription detaches the
        /// handler.
        /// </summary>
        public static IObservable<int> OnBuilderRegisteredAsObservable(this IDistrictAgentRegistration registration)
        {
            return Observable.FromEvent<OnBuilderRegisteredHandler, int>(
                    handler => (builderId) => handler(builderId),
                    handler => registration.OnBuilderRegistered += handler,
                    handler => registration.OnBuilderRegistered -= handler
            );
        }
    }
}

/*
 * Drives an agent through delivering resources to the monument's districts once the monument is
 * placed and the altar is built. The agent first registers as a worker for the active district,
 * fetches that district's resource from storage, walks to the altar center to register as a
 * builder, then walks to its district's center and spends a timed build step handing over what it
 * carries. Delivery clears the builder registration, so every further load repeats the altar
 * visit. Worker and builder registrations live on the shared district objects, and most conditions
 * check them against the agent's bag and position.
 */
using System.Linq;
using RALVALOR.Core.AgentBehaviour;
using RALVALOR.Core.BehaviourTree;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Monument;
using RALVALOR.Core.Models.Monument.Districts;
using RALVALOR.Core.Models.Monument.Districts.BuilderRegistration;
using RALVALOR.Core.Models.Monument.Sacrificing;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Pathfinding;
using UnityEngine;

namespace RALVALOR.Core.Tasks.Special.Monument
{
    public static class BuildMonumentTask
    {
        /// <summary>
        /// An agent already registered to a non-Relic district that still carries that district's
        /// resource passes at once, skipping the later checks on the active district, storage and
        /// sacrifice, so a load already picked up can still be delivered. Otherwise the active
        /// district must exist, must not be Relic and must not be full, its resource must be in
        /// storage or in the bag, and any sacrifice with a victim must be in the Waiting state.
        /// </summary>
        public static bool PreconditionsMet(Context<Agent> context)
        {
            var monument = context.Environment.Monument;
            var agent = context.Subject;

            if (!monument.IsMonumentPlaced) return false;
            if (!monument.IsAltarBuilt) return false;
            if (monument.TryGetRegisteredWorkerDistrict(agent, out var workerDistrict))
            {
                var registeredWorkerDistrictHasResources = agent.Bag.HasAny(workerDistrict.ResourceType);
                var isRelic = workerDistrict.DistrictType == MonumentDistrictType.Relic;

                if (registeredWorkerDistrictHasResources && (!isRelic)) return true;
            }

            if (monument.ActiveDistrict.IsEmpty) return false;
            if (monument.ActiveDistrict.Value.DistrictType == MonumentDistrictType.Relic) return false;
            if (!monument.StorageHasResourcesForActiveDistrict)
            {
                if (!agent.Bag.HasAny(monument.ActiveDistrict.Value.ResourceType)) return false;
            }
            if (monument.IsActiveDistrictFull) return false;

            if (monument.Sacrifice.Victim != null
                && monument.Sacrifice.State != MonumentSacrificeState.Waiting) return false;

            return true;
        }

        /// <summary>
        /// The branches follow the delivery cycle: register as worker, register as builder on the
        /// altar, walk to the altar, deliver on the district center, walk to the district, take
        /// resources at storage, walk to storage. The builder branches test the agent's worker
        /// district, while the storage branches test the active district. The last branch always
        /// matches and succeeds, so the selector never ends without an action.
        /// </summary>
        public static readonly INode<Agent> Behaviour = new AgentTreeBuilder(AgentBehaviourTreeId.BuildMonumentTask)
            .Selector("Build Monument")
                .Condition("Agent is not registered as a worker and not registered as an active builder", AgentIsNotRegisteredAsWorker)
                .Do(BehaviourStep.None, RegisterAgentAsWorkerForActiveDistrict)
            .End()
                .Condition("Is on altar center, has resources in bag, agent is not registered as builder", IsOnAltarWithReqResourcesAndNotRegisteredAsBuilder)
                .Do(BehaviourStep.MonumentBuilding_GoingToMonumentCenter, RegisterAgentAsBuilder)
            .End()
                .Condition("Is not on altar center, has resources in bag, agent is not registered as builder", IsNotOnAltarWithReqResourcesAndNotRegisteredAsBuilder)
                .GoTo(4, BehaviourStep.MonumentBuilding_GoingToMonumentCenter, GoToAltarCenter)
                .SmartAndPerformForResource(ResourceType)
            .End()
                .Condition("Is on active district, has resources in bag, agent registered as builder", IsOnMonumentWithReqResourcesAndRegisteredAsBuilder)
                .Do(5, BehaviourStep.MonumentBuilding_BuildingConstruct, BuildConstructTimeInTicks, ResourceExtraction)
                .AndPerform(AgentAnimation.GroundWork)
            .End()
                .Condition("Is not on active district, has resources, agent is registered as builder.", IsNotOnMonumentWithReqResourcesAndRegisteredAsBuilder)
                .GoTo(6, BehaviourStep.MonumentBuilding_DeliveringResources, GoToActiveMonumentDistrict)
                .SmartAndPerformForResource(ResourceType)
            .End()
                .Condition("Is on resource storage, does not have resources", IsOnStorageAndDoesNotHaveResources)
                .Do(BehaviourStep.MonumentBuilding_CollectingResources, CollectResourceForMonumentStorage)
            .End()
                .Condition("Is not on resource storage, does not have resources", IsNotOnStorageAndDoesntHaveResources)
                .GoTo(9, BehaviourStep.MonumentBuilding_CollectingResources, GoToStorageForBuilding)
            .End()
                .Condition("No other conditions met", NoOtherAction)
                .Do(BehaviourStep.None, Success)
            .End()
        .End()
        .Build();

        /// <summary>
        /// Returns false for an agent that is not registered for the active district but is
        /// registered elsewhere and still carries that district's resource; it keeps its old
        /// registration until the load is delivered. With no active district, no registration is
        /// attempted.
        /// </summary>
        private static bool AgentIsNotRegisteredAsWorker(Context<Agent> context)
        {
            var monument = context.Environment.Monument;
            var agent = context.Subject;
            if (monument.ActiveDistrict.IsEmpty) return false;
            var isRegisteredAsWorkerForDistrict = monument.ActiveDistrict.Value.AgentRegistration
                .IsRegisteredAsWorker(agent);

            if (!isRegisteredAsWorkerForDistrict
                && monument.TryGetRegisteredWorkerDistrict(agent, out var workerDistrict)
                && agent.Bag.HasAny(workerDistrict.ResourceType)) return false;

            return !isRegisteredAsWorkerForDistrict;
        }

        /// <summary>
        /// The agent is first removed from any district TryGetRegisteredWorkerDistrict reports,
        /// then added to the active one. Reading ActiveDistrict.Value relies on the first condition
        /// having just confirmed an active district exists.
        /// </summary>
        private static Status RegisterAgentAsWorkerForActiveDistrict(Context<Agent> context)
        {
            var monument = context.Environment.Monument;
            var agent = context.Subject;

            if (monument.TryGetRegisteredWorkerDistrict(agent, out var previousDistrict))
            {
                previousDistrict.AgentRegistration.UnregisterWorker(agent);
            }

            monument.ActiveDistrict.Value.AgentRegistration.RegisterWorker(agent);
            return Status.Success;
        }

        /// <summary>
        /// This and the next three conditions return false when the agent has no worker district,
        /// so an agent without one falls through to the storage branches.
        /// </summary>
        private static bool IsOnAltarWithReqResourcesAndNotRegisteredAsBuilder(Context<Agent> context)
        {
            var monument = context.Environment.Monument;
            if (!monument.TryGetRegisteredWorkerDistrict(context.Subject, out var district)) return false;
            var agent = context.Subject;

            var isOnMonumentAltarAndHasResources = monument.Altar.Center.Equals(agent.CurrentPosition) &&
                                                   agent.Bag.HasAny(district.ResourceType);
            var isNotRegisteredAsBuilder = !district.AgentRegistration.IsRegisteredAsBuilder(agent.Id);

            return isOnMonumentAltarAndHasResources && isNotRegisteredAsBuilder;
        }

        private static bool IsNotOnAltarWithReqResourcesAndNotRegisteredAsBuilder(Context<Agent> context)
        {
            var monument = context.Environment.Monument;
            if (!monument.TryGetRegisteredWorkerDistrict(context.Subject, out var district)) return false;
            var agent = context.Subject;

            var isNotOnMonumentAltarAndHasResources = !monument.Altar.Center.Equals(agent.CurrentPosition) &&
                                                      agent.Bag.HasAny(district.ResourceType);
            var isNotRegisteredAsBuilder = !district.AgentRegistration.IsRegisteredAsBuilder(agent.Id);

            return isNotOnMonumentAltarAndHasResources && isNotRegisteredAsBuilder;
        }

        private static bool IsOnMonumentWithReqResourcesAndRegisteredAsBuilder(Context<Agent> context)
        {
            var monument = context.Environment.Monument;
            if (!monument.TryGetRegisteredWorkerDistrict(context.Subject, out var district)) return false;
            var agent = context.Subject;

            var isOnMonumentDistrict = district.Center.Equals(agent.CurrentPosition);
            var hasResources = agent.Bag.HasAny(district.ResourceType);
            var isRegisteredAsBuilder = district.AgentRegistration.IsRegisteredAsBuilder(agent.Id);

            return isOnMonumentDistrict && hasResources && isRegisteredAsBuilder;
        }

        private static Movement? GoToAltarCenter(Context<Agent> context)
        {
            var monument = context.Environment.Monument;
            var pathfinding = context.Environment.Pathfinding;

            return pathfinding.NextTowards(monument.Altar.Center);
        }

        /// <summary>
        /// Uses the throwing lookup rather than TryGet; it is only used in branches whose
        /// conditions have already confirmed a worker district.
        /// </summary>
        private static ResourceType ResourceType(Context<Agent> context)
        {
            var district = context.Environment.Monument.GetRegisteredWorkerDistrict(context.Subject);

            return district.ResourceType;
        }

        /// <summary>
        /// Builder registration is stored by agent Id on the worker district's registration,
        /// separate from the worker registration, and a repeated attempt returns Failure without
        /// changing anything.
        /// </summary>
        private static Status RegisterAgentAsBuilder(Context<Agent> context)
        {
            var district = context.Environment.Monument.GetRegisteredWorkerDistrict(context.Subject);
            var agentRegistration = district.AgentRegistration;
            if (agentRegistration.IsRegisteredAsBuilder(context.Subject.Id)) return Status.Failure;

            
            agentRegistration.RegisterBuilder(context.Subject.Id);
            return Status.Success;
        }

        private static bool IsNotOnMonumentWithReqResourcesAndRegisteredAsBuilder(Context<Agent> context)
        {
            var monument = context.Environment.Monument;
            if (!monument.TryGetRegisteredWorkerDistrict(context.Subject, out var district)) return false;
            var agent = context.Subject;

            var isOnMonumentDistrict = district.Center.Equals(agent.CurrentPosition);
            var hasResources = agent.Bag.HasAny(district.ResourceType);
            var isRegisteredAsBuilder = district.AgentRegistration.IsRegisteredAsBuilder(agent.Id);

            return (!isOnMonumentDistrict) && hasResources && isRegisteredAsBuilder;
        }

        private static Movement? GoToActiveMonumentDistrict(Context<Agent> context)
        {
            var monument = context.Environment.Monument;
            var pathfinding = context.Environment.Pathfinding;
            var district = monument.GetRegisteredWorkerDistrict(context.Subject);

            return pathfinding.NextTowards(district.Center);
        }

        /// <summary>
        /// The build step's duration comes from the balancing for the worker district's type, so
        /// each district type can take a different time.
        /// </summary>
        private static int BuildConstructTimeInTicks(Context<Agent> context)
        {
            var monument = context.Environment.Monument;
            var balancing = context.Balancing.Monument;
            var district = monument.GetRegisteredWorkerDistrict(context.Subject);

            return balancing.GetDistrictBalancing(district.DistrictType).TaskBalancing.BuildConstructTimeInTicks;
        }

        /// <summary>
        /// Finds the district through the builder registration, not the worker one. It removes at
        /// most MaxAvailableResourcesToDeliver from the bag, delivers that amount and clears the
        /// builder registration. For example, carrying 5 with room for 3 delivers 3 and leaves 2 in
        /// the bag. The agent is then no longer a builder, so it returns to the altar to register
        /// again.
        /// </summary>
        private static Status ResourceExtraction(Context<Agent> context)
        {
            var monument = context.Environment.Monument.Monument;
            var agent = context.Subject;

            if (!monument.Districts.TryGetRegisteredDistrictForBuilder(agent.Id, out var district))
                return Status.Failure;

            var resourceType = district.ResourceType;
            var resourceRemoved  = agent.Bag.RemoveUpTo(resourceType, district.MaxAvailableResourcesToDeliver);

            district.DeliverResource(resourceRemoved);
            district.AgentRegistration.UnregisterBuilder(agent.Id);

            return Status.Success;
        }

        /// <summary>
        /// Checks the active district's resource, not the worker district's, since storage trips
        /// gather for the district currently being built.
        /// </summary>
        private static bool IsOnStorageAndDoesNotHaveResources(Context<Agent> context)
        {
            var monument = context.Environment.Monument;
            var agent = context.Subject;
            var district = monument.ActiveDistrict.Value;

            var hasResources = agent.Bag.HasAny(district.ResourceType);

            return monument.IsOnStorageForActiveMonumentResource(context) && !hasResources;
        }

        /// <summary>
        /// Equivalent to not standing on the storage and carrying none of the active district's
        /// resource.
        /// </summary>
        private static bool IsNotOnStorageAndDoesntHaveResources(Context<Agent> context)
        {
            var monument = context.Environment.Monument;
            var agent = context.Subject;
            var district = monument.ActiveDistrict.Value;

            var hasResources = agent.Bag.HasAny(district.ResourceType);

            return !(monument.IsOnStorageForActiveMonumentResource(context) || hasResources);
        }

        private static Movement? GoToStorageForBuilding(Context<Agent> context)
        {
            var monument = context.Environment.Monument;
            var pathfinding = context.Environment.Pathfinding;
            var positions = monument.ResourceStorageForActiveDistrictResource.Positions;

            return pathfinding.NextTowards(positions);
        }

        /// <summary>
        /// Takes the smallest of the district's remaining capacity, the district type's per-trip
        /// carry limit and the free room in the bag. For example, remaining capacity 10, carry
        /// limit 4 and 6 free gives 4, while only 2 free gives 2. The storage may hand over less
        /// than requested, and only the removed amount goes into the bag. The step succeeds even if
        /// nothing was taken.
        /// </summary>
        private static Status CollectResourceForMonumentStorage(Context<Agent> context)
        {
            var buildings = context.Environment.Buildings;
            var monument = context.Environment.Monument;
            var balancing = context.Balancing;

            buildings.DoOn<IHasAccount>(storage =>
            {
                var district = monument.ActiveDistrict.Value;
                var resourceType = district.ResourceType;
                var resourceCapacityLeft = district.MaxAvailableResourcesToDeliver;
                var maxResourcesToCarryAtOnce = balancing.Monument.GetDistrictBalancing(district.DistrictType)
                    .TaskBalancing.MaxResourcesToCarryAtOnce;
                var maxResourcesToExtract = Mathf.Min(resourceCapacityLeft, maxResourcesToCarryAtOnce);
                var agentBagCapacityLeft = context.Subject.Bag.CapacityLeft(resourceType);
                var resourceTakeAmount = Mathf.Min(maxResourcesToExtract, agentBagCapacityLeft);
                var resourceRemoved = storage.Account.RemoveUpTo(resourceType, resourceTakeAmount);

                context.Subject.Bag.Add(resourceType, resourceRemoved);
            });

            return Status.Success;
        }

        /// <summary>
        /// Fallback for states that match no other branch, such as a non-builder carrying resources
        /// of a different type than its worker district.
        /// </summary>
        private static bool NoOtherAction(Context<Agent> context)
        {
            return true;
        }

        private static Status Success(Context<Agent> context)
        {
            return Status.Success;
        }
    }
}

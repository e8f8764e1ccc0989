/*
 * Builds the behaviour tree for a farm worker that harvests a growing raw resource, carries it to
 * its assigned medicine farm, turns it into medicine there, and delivers the medicine to a
 * building with a medicine account. It also checks whether that work can start. The tree's
 * selector tries its branches from top to bottom, so what the agent carries decides the phase.
 * Medicine is handled first, then raw resource, then harvesting on the spot, then walking to
 * something harvestable. A final fallback clears the agent's current behaviour. CanDoTask applies
 * the same bag-driven priorities, but only with sight checks.
 */
namespace RALVALOR.Core.Tasks.Buildings
{
    using System;
    using RALVALOR.Core.AgentBehaviour;
    using RALVALOR.Core.Balancings;
    using RALVALOR.Core.Balancings.Buildings;
    using RALVALOR.Core.Balancings.Buildings.MedicineFarm;
    using RALVALOR.Core.BehaviourTree;
    using RALVALOR.Core.Environments;
    using RALVALOR.Core.Models;
    using RALVALOR.Core.Models.Agents;
    using RALVALOR.Core.Models.Agents.Equipment;
    using RALVALOR.Core.Models.Buildings;
    using RALVALOR.Core.Models.ResourceStorages;
    using RALVALOR.Core.Models.Tiles.GrowingResources;

    public static class MedicineFarmTask
    {
        /// <summary>
        /// Generic over the farm building and resource types, so one tree can serve several
        /// medicine farms. The Func arguments pick the matching balancing, modifiers and resource
        /// environment on each evaluation. The step arguments only label the phases.
        /// </summary>
        public static INode<Agent> Behaviour<TMedicineFarmBuilding, TResource, TResources>(
            AgentBehaviourTreeId treeId,
            ResourceType rawResource,
            FrontEquipment rawResourceFrontEquipment,
			ResourceType medicineResource,
            FrontEquipment medicineResourceFrontEquipment,
            Func<Balancing, MedicineFarmTaskBalancing> taskBalancing,
            Func<Modifiers, TaskModifiers> taskModifiers,
            Func<IEnvironment<Agent>, ITypeEnvironment<TResources, Agent>> resources,
            BehaviourStep deliveringMedicineStep,
            BehaviourStep deliveringMedicineToAccountStep,
            BehaviourStep producingMedicineStep,
            BehaviourStep deliveringRawResourceStep,
            BehaviourStep harvestingRawResourceStep)
            where TMedicineFarmBuilding : IBuilding, IHasLocalStorage
            where TResource : IGrowingResource<TResource>
            where TResources : IGrowingResources<TResource>
        {
			// Branch order is the priority. A bag with medicine never reaches the production or
			// harvest branches, and one with raw resource never starts a new harvest.
			return
                new AgentTreeBuilder(treeId)
                    .Selector("Select")
			            .Condition(
                            "Is on GlobalMedicineStorage with " + medicineResource + " in Bag",
                            context => context.Environment.Buildings.IsOn<IHasMedicineAccountBuilding>()
                                       && context.Subject.Bag.HasAny(medicineResource))
                            .Do(
					            deliveringMedicineToAccountStep,
					            context =>
					            {
						            // RemoveAll empties every unit of medicine from the bag, and
						            // its return value is the amount credited to the account
						            // building.
						            context.Environment.Buildings.DoOn<IHasMedicineAccountBuilding>(building =>
							            building.DeliverFromFarm(
								            medicineResource,
								            context.Subject.Bag.RemoveAll(medicineResource)));

						            // Resetting CurrentBehaviour to None marks this task as
						            // finished once a delivery is made.
						            context.Subject.CurrentBehaviour = BehaviourType.None;

						            return Status.Success;
					            })
				            .AndPerform(AgentAnimation.Stand)
			            .End()
			            .Condition(
					            "Has " + medicineResource + " in Bag",
					            context => context.Subject.Bag.HasAny(medicineResource))
						        .GoToBuilding<IHasMedicineAccountBuilding>(
						            1,
						            deliveringMedicineStep)
					            .AndPerform(
						            AgentAnimation.WalkWithFrontEquipment,
						            medicineResourceFrontEquipment)
                        .End()
                        .Condition(
                            "Is on " + typeof(TMedicineFarmBuilding).Name + " with " + rawResource + " in Bag",
                            context => context.Environment.AssignedBuildings.IsOn<TMedicineFarmBuilding>()
                                       && context.Subject.Bag.HasAny(rawResource))
				            .Do(
					            2,
					            producingMedicineStep,
					            context => taskBalancing(context.Balancing).PrepareMedicineTicks
					                       * taskModifiers(context.Modifiers).ProductionTimeMultiplier
					                       * context.Modifiers.Buildings.AllBuildings.ProductionTimeMultiplier,
					            context =>
					            {
						            // The production step takes PrepareMedicineTicks, scaled by
						            // both the task's and the all-buildings production time
						            // multipliers. This body runs when that wait completes.
						            context.Environment.AssignedBuildings.DoOn<TMedicineFarmBuilding>(medicineFarm =>
						            {
							            var bag = context.Subject.Bag;
							            var resourceAmount = bag.RemoveAll(rawResource);

							            // The two outcome multipliers are combined additively by
							            // subtracting 1. For example, 2 medicine per resource with
							            // multipliers 1.2 and 1.1 gives 2 × 1.3 = 2.6. With 5 raw
							            // units in the bag, 13 medicine are stored. With both
							            // multipliers at 1, the rate stays 2.
							            var medicineAmount = taskBalancing(context.Balancing)
								                                 .NumberOfMedicinePerResource
							                                 * (taskModifiers(context.Modifiers)
								                                    .ProductionOutcomeMultiplier
							                                    + context.Modifiers.Buildings.AllBuildings
								                                              .ProductionOutcomeMultiplier
							                                    - 1f);

							            // The raw resource has already left the bag. When the
							            // storage reports false, returnedAmount is put back into
							            // the bag as medicine. The limit passed is the bag's room
							            // left for the raw resource type.
							            if (!medicineFarm.LocalStorage.TryToAddOrTakeIfFull(
								                medicineResource,
								                resourceAmount * medicineAmount,
								                bag.CapacityLeft(rawResource),
								                out var returnedAmount))
							            {
								            bag.Add(medicineResource, returnedAmount);
							            }
						            });

						            return Status.Success;
					            })
				            .AndPerform(AgentAnimation.GroundWork)
			            .End()
			            .Condition(
				            "Has " + rawResource + " in Bag",
				            context => context.Subject.Bag.HasAny(rawResource))
					        .GoToAssignedBuilding<TMedicineFarmBuilding>(
						        3,
						        deliveringRawResourceStep)
						            .AndPerform(
							            AgentAnimation.WalkWithFrontEquipment,
							            rawResourceFrontEquipment)
			        .End()
			        .Condition(
				            "Is in on " + rawResource + " with " + rawResource + " to harvest",
				            context =>
				            {
					            // This condition has a side effect. When the agent stands on
					            // harvestable resources, it begins a harvest of
					            // NumberOfResourcesPerHarvest reserved under the agent's id. That
					            // reservation is closed either by EndHarvesting in the step below
					            // or by AbortHarvesting in OnAbort.
					            if (resources(context.Environment).IsOn<TResources>(mushrooms =>
						                mushrooms.HasAnyResourceToHarvest))
					            {
						            var numberOfMushroomsPerHarvest = taskBalancing(context.Balancing)
						                .NumberOfResourcesPerHarvest;
						            resources(context.Environment).DoOn<TResources>(mushrooms => mushrooms
						                .BeginHarvesting(context.Subject.Id, numberOfMushroomsPerHarvest));

						            return true;
					            }

					            return false;
				            })
				            .Do(
					            4,
					            harvestingRawResourceStep,
					            context => taskBalancing(context.Balancing).HarvestResourceTicks
					                       * taskModifiers(context.Modifiers).ProductionTimeMultiplier,
					            _ =>
					            {},
					            context =>
					            {
						            // The harvest wait uses only the task's time multiplier, not
						            // the all-buildings one. On completion, EndHarvesting returns
						            // the amount tied to this agent's id. Once it is added to the
						            // bag, the next evaluation takes the branch that walks to the
						            // farm.
						            resources(context.Environment).DoOn<TResources>(mushrooms =>
						            {
							            var amountHarvested = mushrooms.EndHarvesting(context.Subject.Id);

							            context.Subject.Bag.Add(rawResource, amountHarvested);
						            });

						            return Status.Success;
					            })
				            .AndPerform(AgentAnimation.MedicineFarming, rawResourceFrontEquipment)
				            .OnAbort(
					            context => resources(context.Environment).DoOn<TResources>(mushrooms =>
						            mushrooms.AbortHarvesting(context.Subject.Id)))
			        .End()
			        .Condition(
				        "Can see " + rawResource + " to harvest",
				        context => resources(context.Environment).IsInSight<TResources>(mushrooms =>
					        mushrooms.HasAnyResourceToHarvest))
				        .GoTo(
					        5,
					        harvestingRawResourceStep,
					        context => resources(context.Environment).NextTowards<TResources>(mushrooms =>
						        mushrooms.HasAnyResourceToHarvest))
                    .End()
			        .Do(
				        BehaviourStep.None,
				        context =>
				        {
					        // Fallback when no branch applies: nothing is carried and nothing
					        // harvestable is under foot or in sight. The task ends instead of
					        // idling forever.
					        context.Subject.CurrentBehaviour = BehaviourType.None;
					        return Status.Success;
				        })
				    .AndPerform(AgentAnimation.Idle)
			    .End()
		    .Build();
        }

        /// <summary>
        /// Returns whether the agent can make progress from its current state. Raw resource in the
        /// bag needs the farm in sight, and medicine needs an account building in sight. An empty
        /// bag needs both harvestable resources and the farm in sight. Any other case gives false.
        /// Raw resource is checked here before medicine, while the tree checks medicine first.
        /// </summary>
        public static bool CanDoTask<TMedicineFarmBuilding, TResource, TResources>(
            Context<Agent> context,
            ResourceType rawResource,
            ResourceType medicineResource,
            Func<IEnvironment<Agent>, ITypeEnvironment<TResources, Agent>> resources)
            where TMedicineFarmBuilding : IBuilding, IHasLocalStorage
            where TResource : IGrowingResource<TResource>
            where TResources : IGrowingResources<TResource>
        {
            // Computed up front because two of the three outcomes return it.
            var hasSightOnMedicineFarm = context.Environment.AssignedBuildings.IsInSight<TMedicineFarmBuilding>();

            if (context.Subject.Bag.HasAny(rawResource))
            {
                return hasSightOnMedicineFarm;
            }

            if (context.Subject.Bag.HasAny(medicineResource))
            {
                return context.Environment.Buildings.IsInSight<IHasMedicineAccountBuilding>();
            }

            if (resources(context.Environment).IsInSight<TResources>(r => r.HasAnyResourceToHarvest))
            {
                return hasSightOnMedicineFarm;
            }

            return false;
        }
    }
}

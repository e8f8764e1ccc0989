/*
 * Runs the crop farm work cycle for an agent: harvest fields near its assigned building, bring the
 * crops to the assigned farm to turn them into food, then carry any food the farm's storage would
 * not take to a building with a food account. PreconditionFulfilled chooses by what the bag holds.
 * Behaviour's selector lists branches from food delivery back to harvesting, so carried goods are
 * handled before new crops are cut. A harvest begins inside a condition and is ended or aborted in
 * the timed step under the agent's id.
 */
using RALVALOR.Core.AgentBehaviour;
using RALVALOR.Core.BehaviourTree;
using RALVALOR.Core.Environments;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Agents.Equipment;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Buildings.Types;
using RALVALOR.Core.Models.ResourceStorages;

namespace RALVALOR.Core.Tasks.Buildings
{
    public static class CropFarmTask
    {
        /// <summary>
        /// Crops are checked before food. With crops in the bag, only the assigned farm must be in
        /// sight; with food, only a food account building. With neither, a harvestable field within
        /// the assigned building's radius must be in sight, and the assigned farm as well.
        /// </summary>
        public static bool PreconditionFulfilled(Context<Agent> context)
        {
            var hasAssignedFarm = context.Environment.AssignedBuildings.IsInSight<CropFarm>();
            var agent = context.Subject;
            if (agent.Bag.HasAny(ResourceType.Crop))
            {
                return hasAssignedFarm;
            }
            if (agent.Bag.HasAny(ResourceType.Food))
            {
                return context.Environment.Buildings.IsInSight<IHasFoodAccountBuilding>();
            }
            // If no Crop and no Food in Bag
            if (context.Environment.Buildings.WithinRadiusOfAssignedBuilding()
                .IsInSight<CropField>(field => field.Crops.HasAnyResourceToHarvest))
            {
                return hasAssignedFarm;
            }
            return false;
        }
        
        public static readonly INode<Agent> Behaviour = new AgentTreeBuilder(AgentBehaviourTreeId.CropFarmTask)
            .Selector("Select")
                .IsOnBuilding<IHasFoodAccountBuilding>()
                    .And(context => context.Subject.Bag.HasAny(ResourceType.Food))
                        .Do(BehaviourStep.CropFarm_DeliveringFoodToAccount, context =>
                        {
                            context.Environment.Buildings.DoOn<IHasFoodAccountBuilding>(building =>
                                building.Account.Produce(ResourceType.Food
                                    , context.Subject.Bag.RemoveAll(ResourceType.Food)));
                            // Only this delivery and the fallback clear CurrentBehaviour. Handing
                            // crops to the farm does not, so food that came back into the bag is
                            // carried on by the branches above.
                            context.Subject.CurrentBehaviour = BehaviourType.None;
                            return Status.Success;
                        })
                        .End()
                .IsBuildingInSight<IHasFoodAccountBuilding>()
                    .And(context => context.Subject.Bag.HasAny(ResourceType.Food))
                        .GoToBuilding<IHasFoodAccountBuilding>(1, step: BehaviourStep.CropFarm_DeliveringFood)
                        .AndPerform(AgentAnimation.WalkWithFrontEquipment, FrontEquipment.Grain)
                        .End()
                .IsOnAssignedBuilding<CropFarm>()
                    .And(context => context.Subject.Bag.HasAny(ResourceType.Crop))
                        .Do(BehaviourStep.CropFarm_DeliveringCrops, context =>
                        {
                            context.Environment.AssignedBuildings.DoOn<CropFarm>(farm =>
                            {
                                const int outcomeModifierBaselineOffset = 1;
                                var bag = context.Subject.Bag;
                                // Food equals the crops removed times AmountOfFoodPerCrop times
                                // the two outcome multipliers added minus one, so each contributes
                                // only its difference from 1. Example: 4 crops, 2 food each,
                                // multipliers 1.1 and 1.0 give 4 * 2 * (1.1 + 1.0 - 1) = 8.8.
                                var foodToAdd = bag.RemoveAll(ResourceType.Crop) * context.Balancing.Buildings.CropFarm.Task.AmountOfFoodPerCrop
                                               * (context.Modifiers.Buildings.CropFarm.Task.ProductionOutcomeMultiplier
                                                   + context.Modifiers.Buildings.AllBuildings.ProductionOutcomeMultiplier
                                                   - outcomeModifierBaselineOffset);
                                // The bag's free food capacity is passed in. When the call returns
                                // false, the out amount goes into the agent's bag, and the food
                                // branches above then take it to a food account building.
                                if (!farm.LocalStorage.TryToAddOrTakeIfFull(ResourceType.Food, 
                                        foodToAdd, bag.CapacityLeft(ResourceType.Food), out var takeFromFarm))
                                {
                                    bag.Add(ResourceType.Food, takeFromFarm);
                                }
                            });
                            return Status.Success;
                        })
                        .AndPerform(AgentAnimation.Stand)
                        .End()
                .IsAssignedBuildingInSight<CropFarm>()
                    .And(context => context.Subject.Bag.HasAny(ResourceType.Crop))
                        .GoToAssignedBuilding<CropFarm>(2, step: BehaviourStep.CropFarm_DeliveringCrops)
                        .AndPerform(AgentAnimation.WalkWithSmallShoulderEquipment, ShoulderEquipment.Crop)
                        .End()
                .Condition("Is on field with crops to harvest", context =>
                {
                    // This condition has a side effect. Standing on a harvestable field within the
                    // assigned radius begins a harvest of NumberOfCropsPerHarvest under the
                    // agent's id. The timed step then lasts HarvestCropTicks times both time
                    // multipliers.
                    if (context.Environment.Buildings.WithinRadiusOfAssignedBuilding()
                        .IsOn<CropField>(field => field.Crops.HasAnyResourceToHarvest))
                    {
                        context.Environment.Buildings.DoOn<CropField>(field =>
                            field.Crops.BeginHarvesting(context.Subject.Id, context.Balancing.Buildings.CropFarm.Task.NumberOfCropsPerHarvest));
                        return true;
                    }
                    return false;
                })
                    .Do(3, BehaviourStep.CropFarm_HarvestingCrops, 
                        context => 
                            context.Balancing.Buildings.CropFarm.Task.HarvestCropTicks
                            * context.Modifiers.Buildings.CropFarm.Task.ProductionTimeMultiplier
                            * context.Modifiers.Buildings.AllBuildings.ProductionTimeMultiplier,
                        _ => {}, context =>
                        {
                            // If the agent is off a field when the step completes, it succeeds
                            // without adding crops, since there is no field to end the harvest on.
                            if (!context.Environment.Buildings.IsOn<CropField>())
                            {
                                return Status.Success;
                            }
                            context.Environment.Buildings.DoOn<CropField>(field =>
                            {
                                var cropCount = field.Crops.EndHarvesting(context.Subject.Id);
                                context.Subject.Bag.Add(ResourceType.Crop, cropCount);
                            });
                            return Status.Success;
                        })
                        .AndPerform(AgentAnimation.Farming, RightHandEquipment.Sickle)
                        .OnAbort(context =>
                        {
                            // Abort mirrors completion: it calls AbortHarvesting with the same
                            // agent id that began the harvest, and does nothing when the agent is
                            // not on a field.
                            if (!context.Environment.Buildings.IsOn<CropField>())
                            {
                                return;
                            }
                            context.Environment.Buildings.DoOn<CropField>(field =>
                            {
                                field.Crops.AbortHarvesting(context.Subject.Id);
                            });
                        })
                        .End()
                .Condition("Crop Field is in sight", context =>
                    context.Environment.Buildings.WithinRadiusOfAssignedBuilding()
                        .IsInSight<CropField>(field => field.Crops.HasAnyResourceToHarvest))
                    .Do(4, BehaviourStep.CropFarm_HarvestingCrops, context =>
                    {
                        // Moves the agent toward the next field with crops left within the
                        // assigned radius and returns that position. A null target returns
                        // Done.Instance instead of moving.
                        var walkingTo = context.Environment.Buildings.WithinRadiusOfAssignedBuilding()
                            .NextTowards<CropField>(field => field.Crops.HasAnyResourceToHarvest);
                        if (walkingTo == null)
                        {
                            return Done.Instance;
                        }
                        context.Subject.Move(walkingTo.Value);
                        return walkingTo;
                    })
                        .AndPerform(AgentAnimation.Walk, RightHandEquipment.Sickle)
                        .End()
                .Do(BehaviourStep.None, context =>
                {
                    // This is the fallback once no earlier branch applies: the task is cleared and
                    // the agent idles.
                    context.Subject.CurrentBehaviour = BehaviourType.None;
                    return Status.Success;
                })
                    .AndPerform(AgentAnimation.Idle)
                    .End()
            .Build();
    }
}

/*
 * Runs a lumber camp worker as a behaviour tree whose selector takes the first branch whose
 * condition holds. The branches, in order, are: deliver carried wood to a material account
 * building, walk to one, deliver carried logs to the assigned camp, walk there, saw logs, chop a
 * tree the agent stands on, walk toward a tree, or idle. Logs move from chopping into the bag,
 * then into the camp's log storage, then onto its saw. Sawn wood goes to the camp's local storage
 * or the agent's bag, and carried wood ends in an account. Because delivery branches come first, a
 * loaded agent always unloads before starting new work.
 */
using System;
using RALVALOR.Core.AgentBehaviour;
using RALVALOR.Core.BehaviourTree;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Agents.Equipment;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Buildings.Types;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Models.Tiles.GrowingResources.Forest;
using RALVALOR.Core.Pathfinding;

namespace RALVALOR.Core.Tasks.Buildings
{
    public static class LumberCampTask
    {
        /// <summary>
        /// The bag is checked before the forest, and logs are checked before wood. An agent
        /// carrying logs therefore needs its camp in sight even if it also carries wood. Carried
        /// wood needs any account building in sight, not the assigned one.
        /// </summary>
        public static bool PreconditionFulfilled(Context<Agent> context)
        {
            // Computed once because both the log branch and the forest branch return it.
            bool isLumberCampInSight = context.Environment.AssignedBuildings.IsInSight<LumberCamp>();
            if (context.Subject.Bag.HasAny(ResourceType.LogOfWood))
            {
                return isLumberCampInSight;
            }
            if (context.Subject.Bag.HasAny(ResourceType.Wood))
            {
                return context.Environment.Buildings.IsInSight<IHasMaterialAccountBuilding>();
            }
            if (context.Environment.Forest.IsInSight<ITrees>(forest => forest.HasAnyResourceToHarvest))
            {
                return isLumberCampInSight;
            }
            return false;
        }

        public readonly static INode<Agent> Behaviour =
            new AgentTreeBuilder(AgentBehaviourTreeId.LumberCampTask)
            .Selector("Select")
                // Deliver wood to account
                .IsOnBuilding<IHasMaterialAccountBuilding>()
                    .And(context => context.Subject.Bag.HasAny(ResourceType.Wood))
                .Do(BehaviourStep.LumberCamp_DeliveringWoodToAccount, context =>
                {
                    context.Environment.Buildings.DoOn<IHasMaterialAccountBuilding>(building =>
                    {
                        // RemoveAll empties the bag's wood and hands that amount to Produce.
                        // Clearing CurrentBehaviour afterwards ends the task once the wood is
                        // delivered.
                        building.Account.Produce(ResourceType.Wood, context.Subject.Bag.RemoveAll(ResourceType.Wood));
                    });
                    context.Subject.CurrentBehaviour = BehaviourType.None;
                    return Status.Success;
                }).AndPerform(AgentAnimation.Stand).End()
                // Move to account and deliver wood
                .IsBuildingInSight<IHasMaterialAccountBuilding>()
                    .And(context => context.Subject.Bag.HasAny(ResourceType.Wood))
                .GoToBuilding<IHasMaterialAccountBuilding>(id: 1, BehaviourStep.LumberCamp_DeliveringWood)
                .AndPerform(AgentAnimation.WalkWithLargeShoulderEquipment, ShoulderEquipment.Wood).End()
                // Deliver LogsOfWood to LumberCamp
                .IsOnAssignedBuilding<LumberCamp>()
                    .And(context => context.Subject.Bag.HasAny(ResourceType.LogOfWood))
                .Do(BehaviourStep.LumberCamp_DeliveringLogOfWood, context =>
                {
                    context.Environment.Buildings.DoOn<LumberCamp>(building =>
                    {
                        // CurrentBehaviour is not cleared here, so while the agent still stands on
                        // the camp the sawing branch below can take over on the next evaluation.
                        building.LogStorage.Add(ResourceType.LogOfWood, context.Subject.Bag.RemoveAll(ResourceType.LogOfWood));
                    });
                    return Status.Success;
                }).AndPerform(AgentAnimation.Stand).End()
                // Move to LumberCamp and deliver LogsOfWood
                .IsAssignedBuildingInSight<LumberCamp>()
                    .And(context => context.Subject.Bag.HasAny(ResourceType.LogOfWood))
                .GoToAssignedBuilding<LumberCamp>(id: 2, BehaviourStep.LumberCamp_DeliveringLogOfWood)
                .AndPerform(AgentAnimation.WalkWithLargeShoulderEquipment, ShoulderEquipment.LogOfWood).End()
                // Convert LogOfWood to Wood
                .IsOnAssignedBuilding<LumberCamp>((context, lumberCamp) =>
                {
                    // The condition has a side effect. A full batch moves from LogStorage onto the
                    // saw before the timed step starts. With a batch of 4 and 3 logs stored, it
                    // returns false and nothing moves.
                    var numberOfLogsConvertedAtOnce = context.Balancing.Buildings.LumberCamp.Task.NumberOfLogsConvertedAtOnce;
                    bool hasEnoughLogs = lumberCamp.LogStorage.Has(ResourceType.LogOfWood, numberOfLogsConvertedAtOnce);
                    if (hasEnoughLogs)
                    {
                        lumberCamp.LogStorage.Remove(ResourceType.LogOfWood, numberOfLogsConvertedAtOnce);
                        lumberCamp.Saw.Add(ResourceType.LogOfWood, numberOfLogsConvertedAtOnce);
                    }
                    return hasEnoughLogs;
                })
                .Do(id: 3, BehaviourStep.LumberCamp_SawingLogOfWood, context =>
                {
                    // Duration is the base ticks scaled by the camp multiplier and the global
                    // multiplier, e.g. 100 * 0.8 * 0.9 = 72 ticks.
                    return context.Balancing.Buildings.LumberCamp.Task.ConvertLogToWoodTicks
                        * context.Modifiers.Buildings.LumberCamp.Task.ProductionTimeMultiplier
                        * context.Modifiers.Buildings.AllBuildings.ProductionTimeMultiplier;
                }, context =>
                {
                    context.Environment.AssignedBuildings.DoOn<LumberCamp>(lumberCamp =>
                    {
                        var numberOfLogsConvertedAtOnce = context.Balancing.Buildings.LumberCamp.Task.NumberOfLogsConvertedAtOnce;
                        var agentBag = context.Subject.Bag;
                        // Outcome multipliers are added, not multiplied. Camp 1.2 and global 1.1
                        // give 1.2 + 1.1 - 1 = 1.3, so 4 logs at 2 wood per log yield 4 * 2 * 1.3
                        // = 10.4 wood. RemoveUpTo means a smaller batch on the saw gives
                        // proportionally less.
                        var wood = lumberCamp.Saw.RemoveUpTo(ResourceType.LogOfWood, numberOfLogsConvertedAtOnce)
                            * context.Balancing.Buildings.LumberCamp.Task.NumberOfWoodPerLog
                            * (context.Modifiers.Buildings.LumberCamp.Task.ProductionOutcomeMultiplier + context.Modifiers.Buildings.AllBuildings.ProductionOutcomeMultiplier - 1);
                        // The agent's remaining wood capacity is passed in. When the call returns
                        // false, the amount in wholeWood goes into the bag, and the wood delivery
                        // branches at the top then apply.
                        if (!lumberCamp.LocalStorage.TryToAddOrTakeIfFull(ResourceType.Wood, wood, agentBag.CapacityLeft(ResourceType.Wood), out var wholeWood))
                        {
                            agentBag.Add(ResourceType.Wood, wholeWood);
                        }
                    });
                    return Status.Success;
                }).AndPerform(AgentAnimation.GroundWork).End()
                // Chop Tree if any is near at lumber camp
                .Condition("Is in Forest with Tree to chop", context =>
                {
                    // Harvesting begins inside the condition, keyed by the agent's id. The timed
                    // step's end and the abort handler both address that same harvest through the
                    // id.
                    if (context.Environment.Forest.IsOn<ITrees>(forest => forest.HasAnyResourceToHarvest))
                    {
                        context.Environment.Forest.DoOn<ITrees>(forest =>
                        {
                            forest.BeginHarvesting(context.Subject.Id, context.Balancing.Buildings.LumberCamp.Task.NumberOfTreesPerChop);
                        });
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                })
                .Do(id: 4, BehaviourStep.LumberCamp_ChoppingTree, context =>
                {
                    // Same scaling as sawing, using the chopping base ticks.
                    return context.Balancing.Buildings.LumberCamp.Task.ChopTreeTicks
                        * context.Modifiers.Buildings.LumberCamp.Task.ProductionTimeMultiplier
                        * context.Modifiers.Buildings.AllBuildings.ProductionTimeMultiplier;
                }, _ =>  { } , context =>
                {
                    context.Environment.Forest.DoOn<ITrees>(forest =>
                    {
                        // The harvested amount becomes logs in the bag, so on the next evaluation
                        // the log delivery branches take priority over chopping again.
                        var wood = forest.EndHarvesting(context.Subject.Id);
                        context.Subject.Bag.Add(ResourceType.LogOfWood, wood);
                    });
                    return Status.Success;
                }).AndPerform(AgentAnimation.ChopTree, RightHandEquipment.Axe).OnAbort(context =>
                {
                    // Runs when the timed chop is interrupted. It releases the harvest started by
                    // the condition under the same agent id.
                    context.Environment.Forest.DoOn<ITrees>(forest =>
                    {
                        forest.AbortHarvesting(context.Subject.Id);
                    });
                }).End()
                // Move torwards Tree
                .Condition("Can see Tree to Chop", context => context.Environment.Forest.IsInSight<ITrees>(forest => forest.HasAnyResourceToHarvest))
                .GoTo(id: 5, BehaviourStep.LumberCamp_ChoppingTree, context => 
                    context.Environment.Forest.NextTowards<ITrees>(forest => forest.HasAnyResourceToHarvest, position => 
                    {
                        // The cost is distance from the assigned building's center, not from the
                        // agent, so trees near the camp are preferred. This relies on
                        // AssignedBuilding having a value.
                        return context.Subject.AssignedBuilding.Value.Center.DistanceTo(position);
                    }))
                .AndPerform(AgentAnimation.Walk, RightHandEquipment.Axe).End()
                // Idle otherwise
                .Do(BehaviourStep.None, context =>
                {
                    // Fallback when no branch applies. It clears CurrentBehaviour so the agent
                    // leaves this task.
                    context.Subject.CurrentBehaviour = BehaviourType.None;
                    return Status.Success;
                })
                .AndPerform(AgentAnimation.Idle).End()
            .Build();
    }
}

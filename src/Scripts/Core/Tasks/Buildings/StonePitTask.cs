/*
 * Drives an agent working at a stone pit: mining stone from rocks on its assigned pit, producing
 * copper ore once the rocks are empty and an ore modifier is active, and hauling both to a
 * building with a material account. PreconditionFulfilled decides whether the task can start, and
 * Behaviour is a selector of guarded branches. Each branch either acts on the agent's current spot
 * or walks it closer. Rock harvesting uses a reservation keyed by the agent's Id: BeginHarvesting
 * in the mining condition, then EndHarvesting on completion or AbortHarvesting on abort. Finished
 * deliveries, mining and the fallback set CurrentBehaviour to None, handing control back to task
 * selection.
 */
namespace RALVALOR.Core.Tasks.Buildings
{
    using System.Linq;
    using RALVALOR.Core.AgentBehaviour;
    using RALVALOR.Core.BehaviourTree;
    using RALVALOR.Core.Environments;
    using RALVALOR.Core.Models.Agents;
    using RALVALOR.Core.Models.Tiles;
    using RALVALOR.Core.Models.Tiles.GrowingResources.Rocks;
    using UnityEngine;

    public static class StonePitTask
    {
        /// <summary>
        /// A loaded agent only needs an account building in sight to deliver. An empty-handed agent
        /// needs its assigned stone pit in sight plus some work there: a rock with Count above
        /// zero, an active ore-production modifier, or stone left in the pit's local storage.
        /// </summary>
        public static bool PreconditionFulfilled(Context<Agent> context)
        {
            if (context.Subject.Bag.HasAny(Models.ResourceStorages.ResourceType.Stone) || context.Subject.Bag.HasAny(Models.ResourceStorages.ResourceType.CopperOre))
            {
                return context.Environment.Buildings.IsInSight<Models.Buildings.IHasMaterialAccountBuilding>();
            }
            else
            {
                return context.Environment.AssignedBuildings.IsInSight<Models.Buildings.Types.StonePit>() &&
                    (context.Environment.Rocks.OnAssignedBuilding().IsInSight<IRocks>(rocks => rocks.Count > 0) ||
                    context.Modifiers.Buildings.StonePit.DailyOreProductionRatePerWorker > 0f || context.Environment.AssignedBuildings.IsInSight<Models.Buildings.Types.StonePit>(stonePit => stonePit.LocalStorage.HasAny(Models.ResourceStorages.ResourceType.Stone)));
            }
        }

        /// <summary>
        /// One static tree instance is shared by every agent on this task, so all per-agent state
        /// lives in the Context and in the rocks' harvesting reservations. Branches are listed in
        /// priority order: deliver what is carried, walk to deliver, mine, collect leftover stone,
        /// produce copper ore, walk toward work, and finally give up.
        /// </summary>
        public static readonly INode<Agent> Behaviour = new AgentTreeBuilder(AgentBehaviourTreeId.StonePitTask)
            .Selector("Select")
                .Condition("Is on StoneStorage with Stone in Bag", context => context.Environment.Buildings.IsOn<Models.Buildings.IHasMaterialAccountBuilding>() && context.Subject.Bag.HasAny(Models.ResourceStorages.ResourceType.Stone))
                .Do(BehaviourStep.StonePit_DeliveringStoneToAccount, context =>
                {
                    // RemoveAll empties the bag's stone and its result is credited to the account
                    // the agent stands on. Clearing CurrentBehaviour afterwards ends the task
                    // after this delivery.
                    context.Environment.Buildings.DoOn<Models.Buildings.IHasMaterialAccountBuilding>(building => building.Account.Produce(Models.ResourceStorages.ResourceType.Stone, context.Subject.Bag.RemoveAll(Models.ResourceStorages.ResourceType.Stone)));
                    context.Subject.CurrentBehaviour = BehaviourType.None;
                    
                    return Status.Success;
                })
                .AndPerform(AgentAnimation.Stand)
                .End()
                .Condition("Is on storage with copper in bag", context => context.Environment.Buildings.IsOn<Models.Buildings.IHasMaterialAccountBuilding>() &&
                    context.Subject.Bag.HasAny(Models.ResourceStorages.ResourceType.CopperOre))
                .Do(BehaviourStep.StonePit_DeliveringCopperOreToAccount, context =>
                {
                    // Copper delivery leaves CurrentBehaviour unchanged, so on the next evaluation
                    // the tree picks another branch.
                    context.Environment.Buildings.DoOn<Models.Buildings.IHasMaterialAccountBuilding>(building => building.Account.Produce(Models.ResourceStorages.ResourceType.CopperOre, context.Subject.Bag.RemoveAll(Models.ResourceStorages.ResourceType.CopperOre)));

                    return Status.Success;
                })
                .End()
                .Condition("Has Stone in Bag", context => context.Subject.Bag.HasAny(Models.ResourceStorages.ResourceType.Stone))
                .GoToBuilding<Models.Buildings.IHasMaterialAccountBuilding>(0, BehaviourStep.StonePit_DeliveringStone)
                .AndPerform(AgentAnimation.WalkWithFrontEquipment, Models.Agents.Equipment.FrontEquipment.Stone)
                .End()
                .Condition("Has Copper Ore in bag", context => context.Subject.Bag.HasAny(Models.ResourceStorages.ResourceType.CopperOre))
                .GoToBuilding<Models.Buildings.IHasMaterialAccountBuilding>(1, BehaviourStep.StonePit_DeliveringCopperOre)
                .AndPerform(AgentAnimation.WalkWithFrontEquipment, Models.Agents.Equipment.FrontEquipment.Copper)
                .End()
                .Condition("Is on own Stone Pit", context =>
                {
                    // The condition has a side effect: when it holds, it reserves
                    // NumberOfStonesPerMining stones for this agent before the mining step starts.
                    // The OnAbort handler below releases that reservation if the step is
                    // interrupted.
                    if (context.Environment.Rocks.OnAssignedBuilding().IsOn<IRocks>(rocks => rocks.HasAnyResourceToHarvest))
                    {
                        var stonesToMine = context.Balancing.Buildings.StonePit.Task.NumberOfStonesPerMining;
                        context.Environment.Rocks.DoOn<IRocks>(rocks => rocks.BeginHarvesting(context.Subject.Id, stonesToMine));

                        return true;
                    }

                    return false;
                })
                .Do(2, BehaviourStep.StonePit_MiningStone, 
                    context => context.Balancing.Buildings.StonePit.Task.MineStoneTicks * context.Modifiers.Buildings.StonePit.Task.ProductionTimeMultiplier * context.Modifiers.Buildings.AllBuildings.ProductionTimeMultiplier, 
                    _ => { },
                    context =>
                    {
                        context.Environment.Rocks.DoOn<IRocks>(rocks =>
                        {
                            // EndHarvesting's result is scaled by stones per rock, then by both
                            // outcome multipliers combined additively (each one's bonus above 1
                            // adds up). Example: 2 × 3 stones per rock with multipliers 1.2 and
                            // 1.1 gives 6 × (1.2 + 1.1 − 1) = 7.8 stone.
                            var stonesMined = (rocks.EndHarvesting(context.Subject.Id) * context.Balancing.Buildings.StonePit.Task.NumberOfStonesPerRock) * (context.Modifiers.Buildings.StonePit.Task.ProductionOutcomeMultiplier + context.Modifiers.Buildings.AllBuildings.ProductionOutcomeMultiplier - 1f);

                            context.Environment.AssignedBuildings.DoOn<Models.Buildings.Types.StonePit>(building =>
                            {
                                var agentBag = context.Subject.Bag;

                                // The agent's remaining stone capacity is passed in so the storage
                                // can decide how much to keep. When the call returns false, the
                                // leftOver amount goes into the agent's bag instead.
                                if (!building.LocalStorage.TryToAddOrTakeIfFull(Models.ResourceStorages.ResourceType.Stone, stonesMined, agentBag.CapacityLeft(Models.ResourceStorages.ResourceType.Stone), out var leftOver))
                                {
                                    agentBag.Add(Models.ResourceStorages.ResourceType.Stone, leftOver);
                                }
                            });
                        });

                        context.Subject.CurrentBehaviour = BehaviourType.None;

                        return Status.Success;
                    })
                .AndPerform(AgentAnimation.Mining, Models.Agents.Equipment.RightHandEquipment.Pickaxe)
                .OnAbort(context =>
                {
                    // Without this release the rocks would keep the stones reserved for this
                    // agent's Id after an interrupted mining step.
                    context.Environment.Rocks.DoOn<IRocks>(rocks => rocks.AbortHarvesting(context.Subject.Id));
                })
                .End()
                .Condition("Is on stone pit, no more rocks, there is remaining stone in local storage",
                    context => context.Environment.AssignedBuildings.IsOn<Models.Buildings.Types.StonePit>(stonePit => stonePit.LocalStorage.HasAny(Models.ResourceStorages.ResourceType.Stone))
                        && context.Environment.Rocks.OnAssignedBuilding().All<IRocks>().All(rocks => rocks.IsEmpty)) 
                .Do(BehaviourStep.StonePit_MiningStone, context =>
                {
                    context.Environment.AssignedBuildings.DoOn<Models.Buildings.Types.StonePit>(stonePit =>
                    {
                        // Moves only what both sides allow. With 12 stone stored and room for 5 in
                        // the bag, 5 are moved and 7 stay in storage.
                        var amountToPutIntoAgent = Mathf.Min(stonePit.LocalStorage.Amount(Models.ResourceStorages.ResourceType.Stone), context.Subject.Bag.CapacityLeft(Models.ResourceStorages.ResourceType.Stone));

                        stonePit.LocalStorage.Remove(Models.ResourceStorages.ResourceType.Stone, amountToPutIntoAgent);

                        context.Subject.Bag.Add(Models.ResourceStorages.ResourceType.Stone, amountToPutIntoAgent);
                    });

                    return Status.Success;
                })
                .End()
                .IsAssignedBuildingInSight<Models.Buildings.Types.StonePit>((context, stonePit) => stonePit.LocalStorage.HasAny(Models.ResourceStorages.ResourceType.Stone) 
                    && context.Environment.Rocks.OnAssignedBuilding().All<IRocks>().All(rocks => rocks.IsEmpty))
                .GoToAssignedBuilding<Models.Buildings.Types.StonePit>(3, BehaviourStep.StonePit_MiningStone)
                    .AndPerform(AgentAnimation.Walk)
                    .End()
                .Condition("Is on stone pit, no rocks to mine, but modifier for copper ore production is active",
                context => context.Environment.AssignedBuildings.IsOn<Models.Buildings.Types.StonePit>()
                    && context.Environment.Rocks.OnAssignedBuilding().All<IRocks>().All(rocks => rocks.IsEmpty)
                    && context.Modifiers.Buildings.StonePit.DailyOreProductionRatePerWorker > 0f)
                .Do(4, BehaviourStep.StonePit_MiningCopperOre,
                    context => context.Balancing.Buildings.StonePit.Task.MineStoneTicks * context.Modifiers.Buildings.StonePit.Task.ProductionTimeMultiplier * context.Modifiers.Buildings.AllBuildings.ProductionTimeMultiplier,
                    context =>
                    {
                        // The daily rate is scaled by the additive outcome multipliers and divided
                        // by 480 to get a per-tick amount. Example: rate 48 with both multipliers
                        // at 1 gives 48 × 1 / 480 = 0.1 ore per tick.
                        var oreAmountPerTickPerAgent = context.Modifiers.Buildings.StonePit.DailyOreProductionRatePerWorker * (context.Modifiers.Buildings.StonePit.Task.ProductionOutcomeMultiplier + context.Modifiers.Buildings.AllBuildings.ProductionOutcomeMultiplier - 1f) / (8f * 60f);
                        // Uses the same tick count as the step's duration, so the ore for the
                        // whole step is added at once on completion. Continuing the example, 100
                        // ticks with time multipliers of 1 yields 10 ore.
                        var oreMinedDuringStep = oreAmountPerTickPerAgent * (context.Balancing.Buildings.StonePit.Task.MineStoneTicks * context.Modifiers.Buildings.StonePit.Task.ProductionTimeMultiplier * context.Modifiers.Buildings.AllBuildings.ProductionTimeMultiplier);
                        
                        context.Environment.AssignedBuildings.DoOn<Models.Buildings.Types.StonePit>(stonePit =>
                        {
                            stonePit.LocalStorage.Add(Models.ResourceStorages.ResourceType.CopperOre, oreMinedDuringStep);

                            var numberOfCopperOreToCarry = context.Balancing.Buildings.StonePit.Task.NumberOfCopperOreToCarry;

                            // Both comparisons are strict, so a pickup happens only when storage
                            // holds more than one full load and the bag has more than that much
                            // room. Since storage then exceeds the load, Min always yields exactly
                            // NumberOfCopperOreToCarry.
                            if (stonePit.LocalStorage.Amount(Models.ResourceStorages.ResourceType.CopperOre) > numberOfCopperOreToCarry && context.Subject.Bag.CapacityLeft(Models.ResourceStorages.ResourceType.CopperOre) > numberOfCopperOreToCarry)
                            {
                                var amount = Mathf.Min(numberOfCopperOreToCarry, stonePit.LocalStorage.Amount(Models.ResourceStorages.ResourceType.CopperOre));
                                stonePit.LocalStorage.Remove(Models.ResourceStorages.ResourceType.CopperOre, amount);
                                context.Subject.Bag.Add(Models.ResourceStorages.ResourceType.CopperOre, amount);
                            }
                        });

                        return Status.Success;
                    })
                .AndPerform(AgentAnimation.Mining, Models.Agents.Equipment.RightHandEquipment.Pickaxe)
                .End()
                .Condition("Can see empty stone pit with copper ore production modifier",
                    context => context.Environment.Rocks.OnAssignedBuilding().All<IRocks>().All(rocks => rocks.IsEmpty)
                        && context.Environment.AssignedBuildings.IsInSight<Models.Buildings.Types.StonePit>()
                        && context.Modifiers.Buildings.StonePit.DailyOreProductionRatePerWorker > 0)
                .GoTo(5, BehaviourStep.StonePit_MiningCopperOre, 
                    context => context.Environment.AssignedBuildings.NextTowards<Models.Buildings.Types.StonePit>())
                .AndPerform(AgentAnimation.Walk, Models.Agents.Equipment.RightHandEquipment.Pickaxe)
                .End()
                .Condition("Can see Stone Pit with stone",
                    context => context.Environment.Rocks.OnAssignedBuilding().IsInSight<IRocks>(rocks => rocks.HasAnyResourceToHarvest))
                .GoTo(6, BehaviourStep.StonePit_MiningStone,
                    context => context.Environment.Rocks.OnAssignedBuilding().NextTowards<IRocks>(rocks => rocks.HasAnyResourceToHarvest))
                .AndPerform(AgentAnimation.Walk, Models.Agents.Equipment.RightHandEquipment.Pickaxe)
                .End()
                .Do(BehaviourStep.None, context =>
                {
                    context.Subject.CurrentBehaviour = BehaviourType.None;

                    return Status.Success;
                })
                .AndPerform(AgentAnimation.Idle)
                .End()
            .Build();
    }
}

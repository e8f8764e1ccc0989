/*
 * Drives an agent working a copper ore mine: it mines ore from a tile, carries it to a building
 * that holds a material account, and deposits it there along with any stone it got.
 * PreconditionFulfilled decides whether the task can start. The Behaviour tree's selector then
 * tries its branches in order: deposit when standing on an account building with ore, walk to such
 * a building when carrying ore, mine when standing on harvestable ore, walk toward ore in sight,
 * and otherwise clear the agent's current behaviour. Mining reserves ore on the tile for the
 * agent's id; completion ends that harvest and an abort releases it.
 */
using RALVALOR.Core.AgentBehaviour;
using RALVALOR.Core.BehaviourTree;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Agents.Equipment;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Buildings.Types;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Models.Tiles.GrowingResources.CopperOre;
using RALVALOR.Core.Util.Logging;

namespace RALVALOR.Core.Tasks.Buildings
{
    public class CopperOreMineTask
    {
        private static readonly Logger Logger = LoggerFactory.GetLogger(typeof(CopperOreMineTask));

        /// <summary>
        /// With no ore in the bag the task needs an assigned copper mine in sight; once ore is
        /// carried, any account building in sight is enough, so an unfinished delivery can still
        /// start the task.
        /// </summary>
        public static bool PreconditionFulfilled(Context<Agent> context)
        {
            var hasAssignedMine = context.Environment.AssignedBuildings.IsInSight<CopperOreMine>();
            if (!context.Subject.Bag.HasAny(ResourceType.CopperOre))
            {
                return hasAssignedMine;
            }
            return context.Environment.Buildings.IsInSight<IHasMaterialAccountBuilding>();
        }

        /// <summary>
        /// A single static tree is shared by every agent, with per-agent data coming through the
        /// context. Branch order matters: both carrying-ore branches come before mining, so an
        /// agent holding any ore goes to deliver it before mining more.
        /// </summary>
        public static readonly INode<Agent> Behaviour = new AgentTreeBuilder(AgentBehaviourTreeId.CopperOreMineTask)
            .Selector("Select")
                .Condition("Is on CopperStorage with Copper Ore in Bag", context => context.Environment.Buildings.IsOn<IHasMaterialAccountBuilding>() && context.Subject.Bag.HasAny(ResourceType.CopperOre))
                    .Do(BehaviourStep.CopperOreMine_DeliveringOreToAccount, context =>
                    {
                        context.Environment.Buildings.DoOn<IHasMaterialAccountBuilding>(building =>
                        {
                            // RemoveAll empties the ore from the bag, and the amount it returns is
                            // credited to the building's account.
                            building.Account.Produce(ResourceType.CopperOre
                                , context.Subject.Bag.RemoveAll(ResourceType.CopperOre));
                            // Stone picked up during mining is deposited on the same visit, so the
                            // agent leaves with neither resource.
                            if (context.Subject.Bag.HasAny(ResourceType.Stone))
                            {
                                building.Account.Produce(ResourceType.Stone
                                    , context.Subject.Bag.RemoveAll(ResourceType.Stone));
                            }
                        });
                        // Resetting the behaviour ends the task after one delivery, so the agent
                        // picks its next behaviour afresh.
                        context.Subject.CurrentBehaviour = BehaviourType.None;
                        return Status.Success;
                    })
                        .AndPerform(AgentAnimation.Stand)
                        .End()
                .Condition("Has Copper Ore in Bag", context => context.Subject.Bag.HasAny(ResourceType.CopperOre))
                    .GoToBuilding<IHasMaterialAccountBuilding>(1, step: BehaviourStep.CopperOreMine_DeliveringOre)
                        .AndPerform(AgentAnimation.WalkWithFrontEquipment, FrontEquipment.CopperOre)
                        .End()
                .Condition("Is on Copper Ore to mine", context =>
                {
                    // This condition has a side effect. When ore is harvestable it begins a
                    // harvest of NumberOfCopperPerMining for this agent's id. The mining step that
                    // follows must then either end the harvest or abort it.
                    if (context.Environment.CopperOre.IsOn<ICopperOre>(copper => copper.HasAnyResourceToHarvest))
                    {
                        var copperToMine = context.Balancing.Buildings.CopperOreMine.Task.NumberOfCopperPerMining;
                        context.Environment.CopperOre.DoOn<ICopperOre>(copper =>
                            copper.BeginHarvesting(context.Subject.Id, copperToMine));
                        return true;
                    }
                    return false;
                })
                    .Do(2, BehaviourStep.CopperOreMine_MiningOre, 
                        context =>
                            context.Balancing.Buildings.CopperOreMine.Task.MineCopperTicks
                            * context.Modifiers.Buildings.CopperOreMine.Task.ProductionTimeMultiplier
                            * context.Modifiers.Buildings.AllBuildings.ProductionTimeMultiplier,
                        _ => {},
                        context =>
                        {
                            context.Environment.CopperOre.DoOn<ICopperOre>(copper =>
                            {
                                const int outcomeModifierBaselineOffset = 1;
                                // Each outcome multiplier is centred on 1, so subtracting the
                                // offset adds their bonuses instead of compounding them. For
                                // example, with 1.2 and 1.1 the factor is 1.3, not 1.32. If
                                // EndHarvesting returns 2 and NumberOfCopperPerResource is 5,
                                // copperToAdd is 2 * 5 * 1.3 = 13; with both multipliers at 1 the
                                // factor is 1.
                                var copperToAdd = copper.EndHarvesting(context.Subject.Id)
                                                  * context.Balancing.Buildings.CopperOreMine.Task.NumberOfCopperPerResource
                                                  * (context.Modifiers.Buildings.CopperOreMine.Task.ProductionOutcomeMultiplier
                                                  + context.Modifiers.Buildings.AllBuildings.ProductionOutcomeMultiplier
                                                  - outcomeModifierBaselineOffset);
                                var bag = context.Subject.Bag;
                                bag.Add(ResourceType.CopperOre, copperToAdd);
                                // Add stone
                                var stoneProducedPerCopperOreProduced = context.Modifiers.Buildings.CopperOreMine.StoneProducedPerCopperOreProduced;
                                // Stone is produced only when the modifier is positive; at 0 no
                                // stone is added.
                                if (stoneProducedPerCopperOreProduced > 0f)
                                {
                                    // Stone scales with the ore actually gained, so 13 ore at a
                                    // rate of 0.5 yields 6.5 stone.
                                    var stoneToAdd = copperToAdd * stoneProducedPerCopperOreProduced;
                                    Logger.LogDebug($"Stone produced: {stoneToAdd}");
                                    // Whatever does not fit in the bag is returned as the
                                    // remainder; it is only logged and is not kept anywhere.
                                    var stoneRemainder = bag.AddAsMuchAsPossible(ResourceType.Stone, stoneToAdd);
                                    if (stoneRemainder > 0f)
                                    {
                                        Logger.LogWarning($"{nameof(CopperOreMine)} produced {stoneRemainder} more stone than the agent could carry"
                                                          + " due to the StoneProducedPerCopperOreProducedModifications modification."
                                                          + $" This is likely a balancing issue.");
                                    }
                                }
                            });
                            return Status.Success;
                        })
                        .AndPerform(AgentAnimation.Mining, RightHandEquipment.Pickaxe)
                        .OnAbort(context =>
                        {
                            // Releases the reservation made by the mining condition, so an
                            // interrupted agent does not leave ore held under its id.
                            context.Environment.CopperOre.DoOn<ICopperOre>(copper => copper.AbortHarvesting(context.Subject.Id));
                        })
                        .End()
                .Condition("Can see Copper Ore to mine", context => context.Environment.CopperOre.IsInSight<ICopperOre>(copperOre => copperOre.HasAnyResourceToHarvest))
                    .GoTo(3, step: BehaviourStep.CopperOreMine_MiningOre,
                        movementFunc: context =>
                            context.Environment.CopperOre.NextTowards<ICopperOre>(copperOre => copperOre.HasAnyResourceToHarvest))
                        .AndPerform(AgentAnimation.Walk, RightHandEquipment.Pickaxe)
                        .End()
                .Do(BehaviourStep.None, context =>
                {
                    // Reached when no ore is carried and no harvestable ore is on or in sight;
                    // clearing the behaviour lets the agent choose other work.
                    context.Subject.CurrentBehaviour = BehaviourType.None;
                    return Status.Success;
                })
                        .AndPerform(AgentAnimation.Idle)
                        .End()
            .Build();
    }
}

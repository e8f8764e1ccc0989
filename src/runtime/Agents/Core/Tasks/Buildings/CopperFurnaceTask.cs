/*
 * Drives an agent that works a copper furnace. It carries copper ore and wood from buildings with
 * a material account to its assigned furnace, and carries smelted copper from the furnace's local
 * storage back to a material account. PreconditionFulfilled decides whether the task can start,
 * based on what the agent carries and which buildings it can see. Behaviour is a selector that
 * tries its branches from top to bottom, so earlier branches win: finishing a transfer on the spot
 * comes before walking, and carried copper comes before fetching supplies. Steps that empty the
 * bag into a building set CurrentBehaviour to None and end the task. Steps that fill the bag leave
 * the task running, so a later pass walks the load to where it goes.
 */
using RALVALOR.Core.AgentBehaviour;
using RALVALOR.Core.BehaviourTree;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Agents.Equipment;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Buildings.Types;
using RALVALOR.Core.Models.ResourceStorages;

namespace RALVALOR.Core.Tasks.Buildings
{
    public static class CopperFurnaceTask
    {
        public static bool PreconditionFulfilled(Context<Agent> context)
        {
            // Carried copper decides the result on its own: the task applies only if a
            // material-account building is in sight to unload it into, even if ore or wood is also
            // carried.
            if (context.Subject.Bag.HasAny(ResourceType.Copper))
            {
                return context.Environment.Buildings.IsInSight<IHasMaterialAccountBuilding>();
            }

            // This is reached only when the bag holds no copper. Carried ore or wood can only go
            // to the assigned furnace, so that furnace must be in sight.
            if (context.Subject.Bag.HasAny(ResourceType.CopperOre) || context.Subject.Bag.HasAny(ResourceType.Wood))
            {
                return context.Environment.AssignedBuildings.IsInSight<CopperFurnace>();
            }

            // With nothing relevant in the bag, the task is worth starting only if a visible
            // material building has ore or wood to fetch.
            if (context.Environment.Buildings.IsInSight(
                    (IHasMaterialAccountBuilding building) => building.Account.HasAny(ResourceType.CopperOre)
                                                              || building.Account.HasAny(ResourceType.Wood)
                )
            )
            {
                return true;
            }
            
            return false;
        }

        /// <summary>
        /// Built once as a static field and shared by all callers; each node reads the agent and
        /// the world only through the Context it is given.
        /// </summary>
        public static readonly INode<Agent> Behaviour = new AgentTreeBuilder(AgentBehaviourTreeId.CopperFurnaceTask)
            .Selector("Select")

            .Condition("Is on material building with Copper in Bag",
                context => context.Environment.Buildings.IsOn<IHasMaterialAccountBuilding>() &&
                           context.Subject.Bag.HasAny(ResourceType.Copper))
            .Do(
                BehaviourStep.CopperFurnace_DeliveringCopperToAccount,
                context =>
                {
                    // RemoveAll empties the copper from the bag, and that amount is credited to
                    // the account of the building the agent stands on.
                    context.Environment.Buildings.DoOn<IHasMaterialAccountBuilding>(
                        building => building.Account.Produce(
                            ResourceType.Copper,
                            context.Subject.Bag.RemoveAll(ResourceType.Copper)
                        )
                    );
                    // Clearing the behaviour ends the task once the copper has been delivered.
                    context.Subject.CurrentBehaviour = BehaviourType.None;
                    return Status.Success;
                })
            .AndPerform(AgentAnimation.Stand)
            .End()
            .IsBuildingInSight<IHasMaterialAccountBuilding>((context, _) => context.Subject.Bag.HasAny(ResourceType.Copper))
            .GoToBuilding<IHasMaterialAccountBuilding>(
                1,
                BehaviourStep.CopperFurnace_DeliveringCopper)
            .AndPerform(AgentAnimation.WalkWithFrontEquipment, FrontEquipment.Copper)
            .End()

            .IsOnAssignedBuilding<CopperFurnace>((_, building) => building.LocalStorage.HasAny(ResourceType.Copper))
            .Do(
                BehaviourStep.CopperFurnace_DeliveringCopper,
                context =>
                {
                    // Moves copper from the furnace's local storage into the bag, passing
                    // CopperPerDeliverRoute as the limit for one trip.
                    context.Environment.Buildings.DoOn<CopperFurnace>(
                        building => context.Subject.Bag.Add(
                            ResourceType.Copper,
                            building.LocalStorage.RemoveUpTo(
                                ResourceType.Copper,
                                context.Balancing.Buildings.CopperFurnace.Task.CopperPerDeliverRoute
                            )
                        )
                    );
                    // Unlike the unloading steps, this step leaves the behaviour active. With
                    // copper now in the bag, the second branch sends the agent to a
                    // material-account building on a later pass.
                    return Status.Success;
                })
            .AndPerform(AgentAnimation.Stand)
            .End()

            .IsOnAssignedBuilding<CopperFurnace>((context, _) => context.Subject.Bag.HasAny(ResourceType.CopperOre))
            .Do(
                BehaviourStep.CopperFurnace_SupplyingCopperOre,
                context =>
                {
                    // All carried ore goes into the furnace's ore storage in one step, not only
                    // the amount the furnace still needs.
                    context.Environment.Buildings.DoOn<CopperFurnace>(
                        building => building.CopperOreStorage.Add(
                            ResourceType.CopperOre,
                            context.Subject.Bag.RemoveAll(ResourceType.CopperOre)
                        )
                    );
                    context.Subject.CurrentBehaviour = BehaviourType.None;
                    return Status.Success;
                })
            .AndPerform(AgentAnimation.Stand)
            .End()

            .IsOnAssignedBuilding<CopperFurnace>((context, _) => context.Subject.Bag.HasAny(ResourceType.Wood))
            .Do(
                BehaviourStep.CopperFurnace_SupplyingWood,
                context =>
                {
                    context.Environment.Buildings.DoOn<CopperFurnace>(
                        building => building.WoodStorage.Add(
                            ResourceType.Wood,
                            context.Subject.Bag.RemoveAll(ResourceType.Wood)
                        )
                    );
                    context.Subject.CurrentBehaviour = BehaviourType.None;
                    return Status.Success;
                })
            .AndPerform(AgentAnimation.Stand)
            .End()

            .Condition("Has Copper Ore in Bag", context => context.Subject.Bag.HasAny(ResourceType.CopperOre))
            .GoToAssignedBuilding<CopperFurnace>(2, BehaviourStep.CopperFurnace_SupplyingCopperOre)
            .AndPerform(AgentAnimation.WalkWithFrontEquipment, FrontEquipment.CopperOre)
            .End()

            .Condition("Has Wood in Bag", context => context.Subject.Bag.HasAny(ResourceType.Wood))
            .GoToAssignedBuilding<CopperFurnace>(3, BehaviourStep.CopperFurnace_SupplyingWood)
            .AndPerform(AgentAnimation.WalkWithLargeShoulderEquipment, ShoulderEquipment.Wood)
            .End()

            .IsAssignedBuildingInSight<CopperFurnace>((_, building) => building.LocalStorage.HasAny(ResourceType.Copper))
            .GoToAssignedBuilding<CopperFurnace>(4, BehaviourStep.CopperFurnace_DeliveringCopper)
            .End()

            .IsOnBuilding<IHasMaterialAccountBuilding>((context, building) =>
            {
                // Assumes the agent's assigned building is a CopperFurnace; the explicit cast
                // throws if it is another type.
                var furnace = (CopperFurnace)context.Subject.AssignedBuilding!.Value;
                // Ore is fetched only if the account holds ore and the furnace still needs some.
                // It is then chosen if the furnace reports low ore supply or the account has no
                // wood to offer; otherwise the wood branch below gets its turn. Example: the
                // account has ore and wood, the furnace needs both, and LowCopperOreSupply is
                // false. This check returns false, and the next branch fetches wood.
                if (building.Account.HasAny(ResourceType.CopperOre) && furnace.GetMaxPossibleAmountNeeded(ResourceType.CopperOre) > 0)
                {
                    if (furnace.LowCopperOreSupply || !building.Account.HasAny(ResourceType.Wood))
                    {
                        return true;
                    }
                }

                return false;
            })
            .Do(
                BehaviourStep.CopperFurnace_SupplyingCopperOre,
                context =>
                {
                    context.Environment.Buildings.DoOn<IHasMaterialAccountBuilding>(
                        building =>
                        {
                            var furnace = (CopperFurnace)context.Subject.AssignedBuilding!.Value;
                            // The fetch is capped by both the furnace's remaining need and the
                            // per-route limit. With CopperOrePerSupplyRoute at 5, a need of 7
                            // gives 5 and a need of 2 gives 2.
                            var neededAmount = furnace.GetMaxPossibleAmountNeeded(ResourceType.CopperOre);
                            var transferableAmount =
                                UnityEngine.Mathf.Min(
                                    neededAmount,
                                    context.Balancing.Buildings.CopperFurnace.Task.CopperOrePerSupplyRoute
                                );

                            // The bag is filled but the behaviour is not cleared. A later pass
                            // then takes the "Has Copper Ore in Bag" branch and walks the ore to
                            // the furnace.
                            context.Subject.Bag.Add(
                                ResourceType.CopperOre,
                                building.Account.RemoveUpTo(ResourceType.CopperOre, transferableAmount)
                            );
                        }
                    );
                    return Status.Success;
                })
            .End()

            .IsOnBuilding<IHasMaterialAccountBuilding>((context, building) =>
            {
                var furnace = (CopperFurnace)context.Subject.AssignedBuilding!.Value;
                // Wood is fetched whenever the account has it and the furnace needs it. This
                // branch is reached only after the ore branch above has declined.
                if (building.Account.HasAny(ResourceType.Wood) && furnace.GetMaxPossibleAmountNeeded(ResourceType.Wood) > 0)
                {
                    return true;
                }

                return false;
            })
            .Do(
                BehaviourStep.CopperFurnace_SupplyingWood,
                context =>
                {
                    context.Environment.Buildings.DoOn<IHasMaterialAccountBuilding>(
                        building =>
                        {
                            var furnace = (CopperFurnace)context.Subject.AssignedBuilding!.Value;
                            // Uses the same capping as for ore, with WoodPerSupplyRoute as the
                            // per-route limit.
                            var neededAmount = furnace.GetMaxPossibleAmountNeeded(ResourceType.Wood);
                            var transferableAmount =
                                UnityEngine.Mathf.Min(
                                    neededAmount,
                                    context.Balancing.Buildings.CopperFurnace.Task.WoodPerSupplyRoute
                                );

                            context.Subject.Bag.Add(
                                ResourceType.Wood,
                                building.Account.RemoveUpTo(ResourceType.Wood, transferableAmount)
                            );
                        }
                    );
                    return Status.Success;
                })
            .End()

            .IsBuildingInSight<IHasMaterialAccountBuilding>((context, building) =>
            {
                // Applies the same ore rule as the on-building check to material buildings in
                // sight, so the agent walks to a building that check would accept.
                var furnace = (CopperFurnace)context.Subject.AssignedBuilding!.Value;
                if (building.Account.HasAny(ResourceType.CopperOre) && furnace.GetMaxPossibleAmountNeeded(ResourceType.CopperOre) > 0)
                {
                    if (furnace.LowCopperOreSupply || !building.Account.HasAny(ResourceType.Wood))
                    {
                        return true;
                    }
                }

                return false;
            })
            .GoToBuilding<IHasMaterialAccountBuilding>(5, BehaviourStep.CopperFurnace_SupplyingCopperOre)
            .End()

            .IsBuildingInSight<IHasMaterialAccountBuilding>((context, building) =>
            {
                // Applies the same wood rule as the on-building wood check, for buildings in
                // sight.
                var furnace = (CopperFurnace)context.Subject.AssignedBuilding!.Value;
                if (building.Account.HasAny(ResourceType.Wood) && furnace.GetMaxPossibleAmountNeeded(ResourceType.Wood) > 0)
                {
                    return true;
                }

                return false;
            })
            .GoToBuilding<IHasMaterialAccountBuilding>(6, BehaviourStep.CopperFurnace_SupplyingWood)
            .End()

            .Do(BehaviourStep.None, context =>
            {
                // Fallback when no branch applies: the task ends with the agent idle.
                context.Subject.CurrentBehaviour = BehaviourType.None;
                return Status.Success;
            })
            .AndPerform(AgentAnimation.Idle)
            .End()
            .Build();
    }
}

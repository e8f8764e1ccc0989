/*
 * Runs a hunter agent's work as a behaviour tree. The agent delivers carried food or meat, turns
 * stored meat into food at its assigned hunters hall, cuts up dead animals, and hunts herbivores,
 * choosing the first branch whose condition holds. Meat moves from an animal into the agent's bag,
 * then into the hall's MeatStorage, then into its Butchery, and comes out as food in the hall's
 * local storage or the bag. From the bag, food goes to a food-account building.
 * PreconditionFulfilled decides whether the task can start, and OnAnimalKilled applies modifier
 * effects after each kill.
 */
using RALVALOR.Core.AgentBehaviour;
using RALVALOR.Core.BehaviourTree;
using RALVALOR.Core.Models;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Agents.Equipment;
using RALVALOR.Core.Models.Animals;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Buildings.Types;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Util.Randomness;

namespace RALVALOR.Core.Tasks.Buildings
{
    public static class HuntersHallTask
    {
        /// <summary>
        /// The selector tests branches top to bottom, so delivering food beats delivering meat, and
        /// both beat any hunting. An agent carrying meat never hunts until the meat is dropped off.
        /// The final unconditioned branch is the fallback when nothing else matches.
        /// </summary>
        public static readonly INode<Agent> Behaviour = new AgentTreeBuilder(AgentBehaviourTreeId.HunterHallTask)
            .Selector("Select")
                .IsOnBuilding<IHasFoodAccountBuilding>().And(context => context.Subject.Bag.HasAny(ResourceType.Food))
                    .Do(BehaviourStep.HuntersHall_DeliveringFoodToAccount, context =>
                    {
                        // RemoveAll empties the bag's food, and the amount it returns is credited
                        // to the building's account as produced food.
                        context.Environment.Buildings.DoOn<IHasFoodAccountBuilding>(building =>
                            building.Account.Produce(ResourceType.Food, context.Subject.Bag.RemoveAll(ResourceType.Food)));
                        // Clearing CurrentBehaviour after a food delivery ends the task, so food
                        // delivery is the normal finish of a hunting cycle.
                        context.Subject.CurrentBehaviour = BehaviourType.None;
                        return Status.Success;
                    })
                    .AndPerform(AgentAnimation.Stand)
                    .End()
                .IsBuildingInSight<IHasFoodAccountBuilding>().And(context => context.Subject.Bag.HasAny(ResourceType.Food))
                    .GoToBuilding<IHasFoodAccountBuilding>(1, BehaviourStep.HuntersHall_DeliveringFood)
                    .AndPerform(AgentAnimation.WalkWithFrontEquipment, FrontEquipment.Food)
                    .End()
                .IsOnAssignedBuilding<HuntersHall>().And(context => context.Subject.Bag.HasAny(ResourceType.Meat))
                    .Do(BehaviourStep.HuntersHall_DeliveringMeat, context =>
                    {
                        // Unlike the food delivery, this leaves CurrentBehaviour untouched, so the
                        // tree keeps running and can go on to butcher the meat just stored.
                        context.Environment.Buildings.DoOn<HuntersHall>(building =>
                            building.MeatStorage.Add(ResourceType.Meat, context.Subject.Bag.RemoveAll(ResourceType.Meat)));
                        return Status.Success;
                    })
                    .AndPerform(AgentAnimation.Stand)
                    .End()
                .IsAssignedBuildingInSight<HuntersHall>().And(context => context.Subject.Bag.HasAny(ResourceType.Meat))
                    .GoToAssignedBuilding<HuntersHall>(2, BehaviourStep.HuntersHall_DeliveringMeat)
                    .AndPerform(AgentAnimation.WalkWithSmallShoulderEquipment, ShoulderEquipment.Meat)
                    .End()
                .IsOnAssignedBuilding<HuntersHall>((context, huntersHall) =>
                    {
                        // This condition has a side effect: it reserves a full batch by moving it
                        // from MeatStorage into the Butchery before the production step starts.
                        // With a batch of 5 and only 3 meat stored, nothing moves, the condition
                        // fails and the tree falls through to the hunting branches.
                        int amountOfMeat = context.Balancing.Buildings.HuntersHall.Task.AmountOfMeatConvertedAtOnce;
                        bool hasEnoughMeat = huntersHall.MeatStorage.Has(ResourceType.Meat, amountOfMeat);
                        if (hasEnoughMeat)
                        {
                            huntersHall.MeatStorage.Remove(ResourceType.Meat, amountOfMeat);
                            huntersHall.Butchery.Add(ResourceType.Meat, amountOfMeat);
                        }
                        return hasEnoughMeat;
                    })
                    .Do(3, BehaviourStep.HuntersHall_ProducingFood,
                        context => context.Balancing.Buildings.HuntersHall.Task.ConvertMeatToFoodTicks
                                   * context.Modifiers.Buildings.HuntersHall.Task.ProductionTimeMultiplier
                                   * context.Modifiers.Buildings.AllBuildings.ProductionTimeMultiplier,
                        context =>
                        {
                            // The step lasts ConvertMeatToFoodTicks times both time multipliers.
                            // For example, 100 ticks × 0.8 × 1.0 gives 80 ticks. When it
                            // completes, this body turns the reserved Butchery meat into food.
                            context.Environment.AssignedBuildings.DoOn<HuntersHall>(huntersHall =>
                            {
                                int amountOfMeat = context.Balancing.Buildings.HuntersHall.Task.AmountOfMeatConvertedAtOnce;
                                IResourceStorage bag = context.Subject.Bag;
                                // The two outcome multipliers are combined by adding and
                                // subtracting 1, so their bonuses add rather than compound. A hall
                                // multiplier of 1.2 and a global one of 1.1 give 1.3. With 2 food
                                // per meat, that yields 2.6 food per meat.
                                float foodPerMeat = context.Balancing.Buildings.HuntersHall.Task.AmountOfFoodPerMeat
                                                    * (context.Modifiers.Buildings.HuntersHall.Task.ProductionOutcomeMultiplier
                                                       + context.Modifiers.Buildings.AllBuildings.ProductionOutcomeMultiplier - 1f);
                                // RemoveUpTo takes at most one batch from the Butchery. The amount
                                // actually removed, not the batch size, is scaled. For example, 5
                                // meat × 2.6 gives 13 food.
                                float producedFood = huntersHall.Butchery.RemoveUpTo(ResourceType.Meat, amountOfMeat) * foodPerMeat;

                                // Fear drops only when the modifier is positive. It is scaled by
                                // the food made: 0.5 per food × 13 food lowers fear by 6.5.
                                if (context.Modifiers.Buildings.HuntersHall.FearReductionPerFoodProduced > 0f)
                                {
                                    float fearReduction = context.Modifiers.Buildings.HuntersHall.FearReductionPerFoodProduced * producedFood;
                                    context.Subject.Fear.ChangeValue(-fearReduction);
                                }

                                // The bag's remaining food capacity is passed to the storage call.
                                // When the call returns false, the amount it hands back in
                                // takenFood is put into the bag. That lets the food-delivery
                                // branches take over on the next evaluation.
                                if (!huntersHall.LocalStorage.TryToAddOrTakeIfFull(ResourceType.Food, producedFood, bag.CapacityLeft(ResourceType.Food), out float takenFood))
                                    bag.Add(ResourceType.Food, takenFood);
                            });
                            return Status.Success;
                        })
                    .AndPerform(AgentAnimation.GroundWork)
                    .End()
                .Condition("Is on dead Animal", context =>
                    {
                        // The condition itself begins the harvest. It tags the dead animal's meat
                        // with the agent's Id and requests up to
                        // AmountOfMeatToGetFromDeadAnimalAtOnce before the timed cutting step
                        // runs.
                        if (context.Environment.Animals.IsOn<IAnimal>(animal => animal.IsDead && animal.Meat.HasAnyResourceToHarvest))
                        {
                            context.Environment.Animals.DoOn<IAnimal>(animal => animal.IsDead && animal.Meat.HasAnyResourceToHarvest,
                                animal => animal.Meat.BeginHarvesting(context.Subject.Id, context.Balancing.Buildings.HuntersHall.Task.AmountOfMeatToGetFromDeadAnimalAtOnce));
                            return true;
                        }
                        return false;
                    })
                    .Do(4, BehaviourStep.HuntersHall_CuttingUpAnimal,
                        context => context.Balancing.Buildings.HuntersHall.Task.ConvertAnimalToMeatTicks
                                   * context.Modifiers.Buildings.HuntersHall.Task.ProductionTimeMultiplier
                                   * context.Modifiers.Buildings.AllBuildings.ProductionTimeMultiplier,
                        context =>
                        {
                            // Only an animal whose meat is being harvested by this agent's Id is
                            // touched. EndHarvesting returns the meat that goes into the bag.
                            if (context.Environment.Animals.IsOn<IAnimal>(animal => animal.Meat.IsHarvestedBy(context.Subject.Id)))
                            {
                                context.Environment.Animals.DoOn<IAnimal>(animal => animal.Meat.IsHarvestedBy(context.Subject.Id),
                                    animal => context.Subject.Bag.Add(ResourceType.Meat, animal.Meat.EndHarvesting(context.Subject.Id)));
                            }
                            return Status.Success;
                        })
                    .AndPerform(AgentAnimation.GroundWork)
                    .OnAbort(context =>
                        {
                            // When the cutting step is interrupted, AbortHarvesting is called on
                            // the animal this agent began harvesting, so its harvest does not stay
                            // tied to this agent's Id.
                            if (context.Environment.Animals.IsOn<IAnimal>(animal => animal.Meat.IsHarvestedBy(context.Subject.Id)))
                            {
                                context.Environment.Animals.DoOn<IAnimal>(animal => animal.Meat.IsHarvestedBy(context.Subject.Id),
                                    animal => animal.Meat.AbortHarvesting(context.Subject.Id));
                            }
                        })
                    .End()
                .Condition("Is on injured Herbivore", context => context.Environment.Animals.IsOn<IHerbivore>(animal => animal.IsInjured))
                    .Do(BehaviourStep.HuntersHall_Hunting, context =>
                    {
                        // Injured herbivores are checked before healthy ones, so a wounded animal
                        // is finished off first. Each step applies Hunt(1), and OnAnimalKilled
                        // runs only when that hit leaves the animal dead.
                        context.Environment.Animals.DoOn<IHerbivore>(animal => animal.IsInjured, animal =>
                        {
                            animal.Hunt(1);
                            if (animal.IsDead)
                                OnAnimalKilled(context);
                        });
                        return Status.Success;
                    })
                    .AndPerform(AgentAnimation.Stabbing, RightHandEquipment.Spear)
                    .End()
                .Condition("Can see dead Animal", context => context.Environment.Animals.IsInSight<IAnimal>(animal => animal.IsDead && animal.Meat.HasAnyResourceToHarvest))
                    .GoTo(5, BehaviourStep.HuntersHall_Hunting,
                        context => context.Environment.Animals.NextTowards<IAnimal>(animal => animal.IsDead && animal.Meat.HasAnyResourceToHarvest))
                    .AndPerform(AgentAnimation.Walk)
                    .End()
                .Condition("Is on Herbivore", context => context.Environment.Animals.IsOn<IHerbivore>(animal => animal.IsAlive))
                    .Do(BehaviourStep.HuntersHall_Hunting, context =>
                    {
                        // Same single hit as the injured branch. This branch is reached only when
                        // no injured herbivore is underfoot and no harvestable carcass is visible.
                        context.Environment.Animals.DoOn<IHerbivore>(animal => animal.IsAlive, animal =>
                        {
                            animal.Hunt(1);
                            if (animal.IsDead)
                                OnAnimalKilled(context);
                        });
                        return Status.Success;
                    })
                    .AndPerform(AgentAnimation.Stabbing, RightHandEquipment.Spear)
                    .End()
                .Condition("Can see Herbivore", context => context.Environment.Animals.IsInSight<IHerbivore>(animal => animal.IsAlive))
                    .GoTo(6, BehaviourStep.HuntersHall_Hunting,
                        context => context.Environment.Animals.NextTowards<IHerbivore>(animal => animal.IsAlive))
                    .AndPerform(AgentAnimation.Stalking, RightHandEquipment.Spear)
                    .End()
                .Do(BehaviourStep.None, context =>
                    {
                        // Nothing applies, so the behaviour is cleared and the agent drops the
                        // task instead of idling inside it.
                        context.Subject.CurrentBehaviour = BehaviourType.None;
                        return Status.Success;
                    })
                    .AndPerform(AgentAnimation.Idle)
                    .End()
            .Build();

        /// <summary>
        /// Mirrors the tree's priorities. Carrying meat needs the assigned hall in sight. Carrying
        /// food needs any food-account building in sight. Otherwise, a visible carcass or live
        /// herbivore is enough only if the assigned hall is also visible. For example, an agent
        /// holding meat with herbivores in view but no hall visible returns false.
        /// </summary>
        public static bool PreconditionFulfilled(Context<Agent> context)
        {
            bool isHunterHallInSight = context.Environment.AssignedBuildings.IsInSight<HuntersHall>();

            if (context.Subject.Bag.HasAny(ResourceType.Meat))
                return isHunterHallInSight;

            if (context.Subject.Bag.HasAny(ResourceType.Food))
                return context.Environment.Buildings.IsInSight<IHasFoodAccountBuilding>();

            if (context.Environment.Animals.IsInSight<IAnimal>(animal => animal.IsDead && animal.Meat.HasAnyResourceToHarvest))
                return isHunterHallInSight;

            if (context.Environment.Animals.IsInSight<IHerbivore>(animal => animal.IsAlive))
                return isHunterHallInSight;

            return false;
        }

        private static void OnAnimalKilled(Context<Agent> context)
        {
            // The random roll is skipped when the chance is 0 or less. A positive chance may make
            // the agent disappear with reason KilledByAnimal.
            float disappearingChance = context.Modifiers.Buildings.HuntersHall.DisappearingChanceAfterAnimalKill;
            if (disappearingChance > 0 && disappearingChance.Evaluate())
                context.Subject.Disappear(DisappearingReason.KilledByAnimal);

            int foodNeedSatisfaction = context.Modifiers.Buildings.HuntersHall.FoodNeedSatisfactionAfterAnimalKill;

            // A value equal to default, which is zero, means the modifier is inactive, so Satisfy
            // is not called. The same check guards the spiritual need below.
            if (foodNeedSatisfaction != default)
                context.Subject.Needs.Food.Satisfy(foodNeedSatisfaction);


            int spiritualNeedSatisfaction = context.Modifiers.Buildings.HuntersHall.SpiritualNeedSatisfactionAfterAnimalKill;

            if (spiritualNeedSatisfaction != default)
                context.Subject.Needs.Spiritual.Satisfy(spiritualNeedSatisfaction);
        }
    }
}

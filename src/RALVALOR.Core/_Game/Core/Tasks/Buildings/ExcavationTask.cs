/*
 * Drives an agent assigned to an excavation through a behaviour tree: a selector tries its
 * branches in order and the first one whose condition holds does the work. In order, the branches
 * hand carried medicine or copper to a building that accepts it when the agent stands on it, walk
 * to such a building when one is in sight, pick up medicine or copper from the excavation's local
 * storage, dig while a relic there still has something to harvest, walk back to the excavation,
 * and finally clear the agent's behaviour. Agent visibility is shared state: digging hides the
 * agent, and the other branches and the abort handler show it again. Balancing values set the
 * amounts and durations, and modifiers scale them.
 */
using System;
using System.Linq;
using RALVALOR.Core.AgentBehaviour;
using RALVALOR.Core.BehaviourTree;
using RALVALOR.Core.Environments;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Agents.Equipment;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Buildings.Assignments;
using RALVALOR.Core.Models.Buildings.Types;
using RALVALOR.Core.Models.Medicine;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Models.Tiles.GrowingResources.Relic;
using RALVALOR.Core.Models.Visibility;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.Randomness;

namespace RALVALOR.Core.Tasks.Buildings
{
    /// <summary>
    /// Holds the excavation precondition, a helper that picks what the agent visibly carries, and
    /// the static tree that every agent doing this task shares.
    /// </summary>
    public static class ExcavationTask
    {
        /// <summary>
        /// The task is only offered while one of the agent's assigned buildings of type Excavation
        /// is in sight.
        /// </summary>
        public static bool PreconditionFulfilled(Context<Agent> context) =>
            context.Environment.AssignedBuildings.IsInSight<Excavation>();

        /// <summary>
        /// Chooses the front equipment shown while the agent walks to a medicine building, based on
        /// which medicine it carries the most of.
        /// </summary>
        private static FrontEquipment GetMedicineFrontEquipment(Context<Agent> context)
        {
            // Keeps the medicine resources present in the bag, pairs each with its amount, sorts
            // by amount ascending and takes the last, so the largest stack wins. OrderBy is
            // stable, so on a tie the type that comes later in MedicineType order wins. Example: 3
            // red and 5 green give red(3), green(5), so green is picked. With no medicine in the
            // bag, LastOrDefault yields the enum's default value.
            ResourceType lastMedicine = Enums
                .GetValues<MedicineType>()
                .Select(medicineType => medicineType.ToResourceType())
                .Where(medicineResource => context.Subject.Bag.HasAny(medicineResource))
                .ToDictionary(medicineResource => medicineResource, medicineResource => context.Subject.Bag.Amount(medicineResource))
                .OrderBy(pair => pair.Value)
                .Select(pair => pair.Key)
                .LastOrDefault();

            // Any resource other than the three listed medicines, including the empty-bag default,
            // falls to the discard arm and yields FrontEquipment.None, so the agent walks with
            // nothing shown.
            FrontEquipment frontEquipment = lastMedicine switch
                                            {
                                                ResourceType.GreenMedicine => FrontEquipment.GreenMedicine,
                                                ResourceType.RedMedicine => FrontEquipment.RedMedicine,
                                                ResourceType.YellowMedicine => FrontEquipment.YellowMedicine,
                                                _ => FrontEquipment.None,
                                            };
            return frontEquipment;
        }

        /// <summary>
        /// Branch order sets priorities. Delivery comes before pickup, so an agent carrying goods
        /// unloads before taking more. Medicine comes before copper at each stage. Digging only
        /// runs once no pickup or delivery applies.
        /// </summary>
        public static readonly INode<Agent> Behaviour = new AgentTreeBuilder(AgentBehaviourTreeId.ExcavationTask)
                                                        .Selector("Select")
                                                        .IsOnBuilding<IHasMedicineAccountBuilding>().And(context => context.Subject.Bag.HasAnyMedicine())
                                                        .Do(BehaviourStep.Excavation_DeliveringMedicine, context =>
                                                                                                         {
                                                                                                             // Delivers to the medicine-account building the
                                                                                                             // agent is standing on. The branch condition has
                                                                                                             // already checked that the bag holds some medicine.
                                                                                                             context.Environment.Buildings.DoOn<IHasMedicineAccountBuilding>(building =>
                                                                                                                                                                             {
                                                                                                                                                                                 // Picks one random medicine type among those the bag
                                                                                                                                                                                 // holds. Only that type is handed over in this step;
                                                                                                                                                                                 // any other medicine types stay in the bag for a
                                                                                                                                                                                 // later pass of this branch.
                                                                                                                                                                                 ResourceType medicineType = Enums
                                                                                                                                                                                                             .GetValues<MedicineType>()
                                                                                                                                                                                                             .Select(medicineType => medicineType.ToResourceType())
                                                                                                                                                                                                             .Where(medicineResource => context.Subject.Bag.HasAny(medicineResource))
                                                                                                                                                                                                             .TakeRandomOne();
                                                                                                                                                                                 // RemoveAll empties the bag of the chosen type and
                                                                                                                                                                                 // returns the amount removed, and that whole amount
                                                                                                                                                                                 // is credited to the building.
                                                                                                                                                                                 building.DeliverFromFarm(medicineType, context.Subject.Bag.RemoveAll(medicineType));
                                                                                                                                                                             });
                                                                                                             // Clears the agent's current behaviour after handing
                                                                                                             // over, the same as the copper branch and the final
                                                                                                             // fallback do.
                                                                                                             context.Subject.CurrentBehaviour = BehaviourType.None;
                                                                                                             return Status.Success;
                                                                                                         }).End()
                                                        .IsOnBuilding<IHasMaterialAccountBuilding>().And(context => context.Subject.Bag.HasAny(ResourceType.Copper))
                                                        .Do(BehaviourStep.Excavation_DeliveringCopper, context =>
                                                                                                       {
                                                                                                           // Same delivery pattern for copper: the building
                                                                                                           // standing under the agent receives all of it
                                                                                                           // through its material account.
                                                                                                           context.Environment.Buildings.DoOn<IHasMaterialAccountBuilding>(building =>
                                                                                                                                                                           {
                                                                                                                                                                               // RemoveAll returns the full carried amount and
                                                                                                                                                                               // Produce books it on the building's account. No
                                                                                                                                                                               // random choice is needed because only copper is
                                                                                                                                                                               // handled here.
                                                                                                                                                                               building.Account.Produce(ResourceType.Copper,
                                                                                                                                                                                                        context.Subject.Bag.RemoveAll(ResourceType.Copper));
                                                                                                                                                                           });
                                                                                                           context.Subject.CurrentBehaviour = BehaviourType.None;
                                                                                                           return Status.Success;
                                                                                                       }).End()
                                                        .IsBuildingInSight<IHasMedicineAccountBuilding>().And(context => context.Subject.Bag.HasAnyMedicine())
                                                        .GoToBuilding<IHasMedicineAccountBuilding>(0, BehaviourStep.Excavation_DeliveringMedicine)
                                                        .AndPerform(AgentAnimation.WalkWithFrontEquipment, GetMedicineFrontEquipment)
                                                        .End()
                                                        .IsBuildingInSight<IHasMaterialAccountBuilding>().And(context => context.Subject.Bag.HasAny(ResourceType.Copper))
                                                        .GoToBuilding<IHasMaterialAccountBuilding>(1, BehaviourStep.Excavation_DeliveringCopper)
                                                        .AndPerform(AgentAnimation.WalkWithFrontEquipment, FrontEquipment.Copper)
                                                        .End()
                                                        .IsOnAssignedBuilding<Excavation>((context, excavation) =>
                                                                                          {
                                                                                              // Pickup only triggers if some enabled medicine type
                                                                                              // in the excavation's storage has at least
                                                                                              // MedicineToTake units. Smaller leftovers are never
                                                                                              // collected by this branch.
                                                                                              float neededMedicine = context.Balancing.Buildings.Excavation.Task.MedicineToTake;
                                                                                              // Unlike the copper pickup below, this check does
                                                                                              // not ask whether the bag can hold the amount; it
                                                                                              // only looks at storage.
                                                                                              return Enums
                                                                                                     .GetValues<MedicineType>()
                                                                                                     .Where(medicineType => medicineType.IsEnabled())
                                                                                                     .Select(medicineType => medicineType.ToResourceType())
                                                                                                     .Any(medicineResource => excavation.LocalStorage.Has(medicineResource, neededMedicine));
                                                                                          })
                                                        .Do(BehaviourStep.Excavation_DeliveringMedicine, context =>
                                                                                                         {
                                                                                                             // Runs on the assigned excavation, the same building
                                                                                                             // the condition just inspected.
                                                                                                             context.Environment.AssignedBuildings.DoOn<Excavation>(excavation =>
                                                                                                                                                                    {
                                                                                                                                                                        float neededMedicine = context.Balancing.Buildings.Excavation.Task.MedicineToTake;
                                                                                                                                                                        // Repeats the condition's filter and picks a random
                                                                                                                                                                        // qualifying type, so the list is not empty whenever
                                                                                                                                                                        // the condition held in the same tick.
                                                                                                                                                                        ResourceType medicineType = Enums
                                                                                                                                                                                                    .GetValues<MedicineType>()
                                                                                                                                                                                                    .Where(medicineType => medicineType.IsEnabled())
                                                                                                                                                                                                    .Select(medicineType => medicineType.ToResourceType())
                                                                                                                                                                                                    .Where(medicineResource => excavation.LocalStorage.Has(medicineResource, neededMedicine))
                                                                                                                                                                                                    .TakeRandomOne();
                                                                                                                                                                        // RemoveUpTo returns what was actually removed. That
                                                                                                                                                                        // value, not MedicineToTake, is added to the bag, so
                                                                                                                                                                        // the bag gets no more than left storage.
                                                                                                                                                                        float taken = excavation.LocalStorage.RemoveUpTo(medicineType, neededMedicine);
                                                                                                                                                                        context.Subject.Bag.Add(medicineType, taken);
                                                                                                                                                                    });

                                                                                                             // Makes a previously hidden digger visible again
                                                                                                             // once it switches to carrying goods.
                                                                                                             if (context.Subject.Visibility.Status == VisibilityStatus.Hidden)
                                                                                                                 context.Subject.Visibility.Show();
                                                                                                             return Status.Success;
                                                                                                         }).End()
                                                        .IsOnAssignedBuilding<Excavation>((context, excavation) =>
                                                                                          {
                                                                                              // Copper pickup needs both a full CopperToTake in
                                                                                              // storage and room for it in the bag. If either
                                                                                              // fails, the selector moves on to digging.
                                                                                              float copperToTake = context.Balancing.Buildings.Excavation.Task.CopperToTake;
                                                                                              return excavation.LocalStorage.Has(ResourceType.Copper, copperToTake)
                                                                                                     && context.Subject.Bag.CanAdd(ResourceType.Copper, copperToTake);
                                                                                          })
                                                        .Do(BehaviourStep.Excavation_DeliveringCopper, context =>
                                                                                                       {
                                                                                                           context.Environment.AssignedBuildings.DoOn<Excavation>(excavation =>
                                                                                                                                                                  {
                                                                                                                                                                      // Reads the same balancing value the condition used,
                                                                                                                                                                      // so the amount checked and the amount taken match.
                                                                                                                                                                      float copperToTake = context
                                                                                                                                                                                           .Balancing.Buildings.Excavation.Task.CopperToTake;
                                                                                                                                                                      // Moves up to CopperToTake from storage to the bag,
                                                                                                                                                                      // adding only the amount actually removed.
                                                                                                                                                                      float taken = excavation.LocalStorage
                                                                                                                                                                                              .RemoveUpTo(ResourceType.Copper, copperToTake);
                                                                                                                                                                      context.Subject.Bag.Add(ResourceType.Copper, taken);
                                                                                                                                                                  });

                                                                                                           // As with medicine pickup, a hidden agent is shown
                                                                                                           // before it starts carrying copper away.
                                                                                                           if (context.Subject.Visibility.Status == VisibilityStatus.Hidden)
                                                                                                               context.Subject.Visibility.Show();

                                                                                                           return Status.Success;
                                                                                                       }).End()
                                                        .Condition("Is on excavation with relics to dig", context =>
                                                                                                          {
                                                                                                              // Digging is allowed only while the relic on the
                                                                                                              // assigned building still has resources to harvest.
                                                                                                              // Otherwise the selector falls through to walking or
                                                                                                              // the fallback.
                                                                                                              if (context.Environment.Ruins.OnAssignedBuilding<IRelic>()
                                                                                                                         .IsOn<IRelic>(relic => relic.HasAnyResourceToHarvest) == false)
                                                                                                                  return false;

                                                                                                              // Hides the agent as a side effect of passing this
                                                                                                              // condition, so it stays hidden while it digs.
                                                                                                              // Pickup, walking, the fallback and OnAbort show it
                                                                                                              // again.
                                                                                                              if (context.Subject.Visibility.Status == VisibilityStatus.Visible)
                                                                                                                  context.Subject.Visibility.Hide();
                                                                                                              return true;
                                                                                                          })
                                                        .Do(2, BehaviourStep.Excavation_Digging,
                                                               context => context.Balancing.Buildings.Excavation.Task.ExcavationStepTicks
                                                                          * context.Modifiers.Buildings.Excavation.Task.ProductionTimeMultiplier
                                                                          * context.Modifiers.Buildings.AllBuildings.ProductionTimeMultiplier,
                                                               context =>
                                                               {
                                                                   // Progress per completed step scales
                                                                   // ProductionPerWorker by the excavation-specific and
                                                                   // the all-buildings outcome multipliers. Example: 2
                                                                   // × 1.5 × 1 = 3 progress. The lambda above scales
                                                                   // ExcavationStepTicks the same way by the two
                                                                   // production-time multipliers, for example 100 × 0.8
                                                                   // × 1 = 80.
                                                                   float progress = context.Balancing.Buildings.Excavation.Task.ProductionPerWorker
                                                                                    * context.Modifiers.Buildings.Excavation.Task.ProductionOutcomeMultiplier
                                                                                    * context.Modifiers.Buildings.AllBuildings.ProductionOutcomeMultiplier;
                                                                   context.Environment.Buildings.DoOn<Excavation>(building =>
                                                                                                                  {
                                                                                                                      // Relic harvesting happens only when AddProgress
                                                                                                                      // returns true. Steps that return false only add
                                                                                                                      // progress and do nothing else.
                                                                                                                      if (building.AddProgress(progress, true) == false)
                                                                                                                          return;

                                                                                                                      // For the relic at this spot, a harvest is opened
                                                                                                                      // and closed right away under the agent's id,
                                                                                                                      // yielding RelicsPerExcavation in one step.
                                                                                                                      context.Environment.Ruins.DoOn<IRelic>(relic =>
                                                                                                                                                             {
                                                                                                                                                                 int relicsPerExcavation = context.Balancing.Buildings
                                                                                                                                                                                                  .Excavation.Task.RelicsPerExcavation;
                                                                                                                                                                 // BeginHarvesting must precede EndHarvesting with
                                                                                                                                                                 // the same agent id. Both calls are made back to
                                                                                                                                                                 // back, so no harvest stays open across ticks.
                                                                                                                                                                 relic.BeginHarvesting(context.Subject.Id, relicsPerExcavation);
                                                                                                                                                                 relic.EndHarvesting(context.Subject.Id);
                                                                                                                                                             });
                                                                                                                  });
                                                                                                   return Status.Success;
                                                                                               }).AndPerform(AgentAnimation.Idle)
                                                        .OnAbort(context =>
                                                                 {
                                                                     // If digging is interrupted, the agent is made
                                                                     // visible again, so it does not stay hidden after
                                                                     // leaving this branch.
                                                                     if (context.Subject.Visibility.Status == VisibilityStatus.Hidden)
                                                                         context.Subject.Visibility.Show();
                                                                 })
                                                        .End()
                                                        .IsAssignedBuildingInSight<Excavation>().And(context => context.Environment.Ruins.OnAssignedBuilding<IRelic>()
                                                                                                                        .IsInSight<IRelic>(relics => relics.HasAnyResourceToHarvest))
                                                        .Do(3, BehaviourStep.Excavation_GoingToExcavation,
                                                               context =>
                                                               {
                                                                   // Reads the assigned building through .Value. The
                                                                   // branch condition has already checked that the
                                                                   // assigned excavation is in sight.
                                                                   IWorkersBuilding excavation = context.Subject.AssignedBuilding.Value;
                                                                   Agent agent = context.Subject;
                                                                   // Asks pathfinding for a single step towards the
                                                                   // excavation's center and moves only if one is
                                                                   // returned. The movement value itself is the step's
                                                                   // result.
                                                                   var movement = context.Environment.Pathfinding.NextTowards(excavation.Center);
                                                                   if (movement.HasValue)
                                                                       agent.Move(movement.Value);

                                                                   // Shows the agent on every walking step without
                                                                   // checking its current status, unlike the other
                                                                   // branches.
                                                                   context.Subject.Visibility.Show();
                                                                   return movement;
                                                               }, true).AndPerform(AgentAnimation.Walk).End()
                                                        .Do(BehaviourStep.None, context =>
                                                                                {
                                                                                    // Fallback when no other branch applies: the agent
                                                                                    // is made visible and its behaviour is cleared,
                                                                                    // ending the task.
                                                                                    if (context.Subject.Visibility.Status == VisibilityStatus.Hidden)
                                                                                        context.Subject.Visibility.Show();
                                                                                    context.Subject.CurrentBehaviour = BehaviourType.None;
                                                                                    return Status.Success;
                                                                                }).AndPerform(AgentAnimation.Idle).End()
                                                        .Build();
    }
}

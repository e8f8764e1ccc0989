/*
 * Decides when an agent should work on bringing relics to the monument altar, and drives that work
 * through a selector tree. PreconditionsMet gates the task on monument and altar state, on the
 * agent's current district registration and on the sacrifice state. Behaviour first moves the
 * agent into the relic district as a worker. It then either helps another worker who is already
 * carrying a relic, or carries one itself: fetch it from a material-account building, walk to the
 * altar bridge, register there as the relic builder, and deliver. A carrier becoming a builder is
 * what switches helpers from following the carrier to standing at their own altar positions.
 */
namespace RALVALOR.Core.Tasks.Special.Monument;

using System.Linq;
using RALVALOR.Core.AgentBehaviour;
using RALVALOR.Core.BehaviourTree;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Agents.Equipment;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Monument.Districts;
using RALVALOR.Core.Models.Monument.Sacrificing;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Pathfinding;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.Randomness;

/// <summary>
/// Agent takes relic from storage or from another agent and brings it to altar.
/// </summary>
public static class DeliverRelicTask
{
    /// <summary>
    /// The checks run in a fixed order and the first decisive one wins. Because of that, a relic
    /// already in a worker's hands returns true before the sacrifice check below can reject the
    /// task.
    /// </summary>
    public static bool PreconditionsMet(Context<Agent> context)
    {
        if (!context.Environment.Monument.IsMonumentPlaced)
        {
            return false;
        }

        if (!context.Environment.Monument.IsAltarBuilt)
        {
            return false;
        }

        bool hasAnyRelicWorker = context.Environment.Monument.
            HasAnyRegisteredWorkers(MonumentDistrictType.Relic);
        
        // Rejects only when there is no active district and the relic district also has no
        // registered workers; either one alone lets the remaining checks run.
        if (context.Environment.Monument.ActiveDistrict.IsEmpty && !hasAnyRelicWorker)
        {
            return false;
        }

        // An agent registered in a non-relic district that still holds that district's resource is
        // kept out of relic work. An agent registered for Relic passes this check even while it
        // holds relics.
        if (context.Environment.Monument.
            TryGetRegisteredWorkerDistrict(context.Subject, out var district) &&
            context.Subject.Bag.HasAny(district.ResourceType) &&
            district.DistrictType != MonumentDistrictType.Relic)
        {
            return false;
        }

        // If any relic-district worker holds a relic, the task opens to every agent that passed
        // the checks above, which is how other agents become helpers for that carry.
        if (context.Environment.Monument.AnyDistrictWorkerHasResource(
                    ResourceType.Relic, MonumentDistrictType.Relic))
        {
            return true;
        }

        // SacrificingTask.PreconditionsMet returns true on this same condition. So while a victim
        // exists and the sacrifice is past Waiting, no new relic fetch starts here unless a relic
        // is already being carried.
        if (context.Environment.Monument.Sacrifice.Victim != null &&
            context.Environment.Monument.Sacrifice.State != MonumentSacrificeState.Waiting)
        {
            return false;
        }

        // Starting a fresh fetch needs all three conditions. For example, a full relic district
        // returns false even when storage still holds relics.
        bool isActiveRelicsToBeSacrificed =
            context.Environment.Monument.IsActiveDistrict(MonumentDistrictType.Relic) &&
            context.Environment.Monument.StorageHasResourcesForActiveDistrict &&
            !context.Environment.Monument.IsActiveDistrictFull;

        return isActiveRelicsToBeSacrificed;
    }
    
    /// <summary>
    /// Branches are tried top to bottom and the first whose condition holds runs, so their order
    /// carries meaning. Registration comes first, then four helper branches for when another worker
    /// holds a relic, then three carrier branches, and last the two fetch branches.
    /// </summary>
    public static readonly INode<Agent> Behaviour = new AgentTreeBuilder(
            AgentBehaviourTreeId.DeliverRelicTask)
        .Selector("Select")
            
            .Condition("Agent is not registered as a worker", context => 
                !context.Environment.Monument.Monument.Districts.
                    Get(MonumentDistrictType.Relic).AgentRegistration.
                    IsRegisteredAsWorker(context.Subject))
            .Do(BehaviourStep.DeliverRelic_DeliveringRelic,context =>
            {
                // Drops the agent's current worker registration, if it has one, before adding the
                // relic registration, so this step never leaves it registered in two districts.
                if (context.Environment.Monument.
                    TryGetRegisteredWorkerDistrict(context.Subject, out var district))
                {
                    district.AgentRegistration.UnregisterWorker(context.Subject);
                }

                // Every branch below runs only for agents already registered as relic workers,
                // because unregistered agents always stop at this branch.
                context.Environment.Monument.Monument.Districts.
                        Get(MonumentDistrictType.Relic).AgentRegistration.
                        RegisterWorker(context.Subject);
                return Status.Success;
            })
            .End()
            
            .Condition("Another agent has relic, carrier is registered as builder, is on altar position", context =>
            {
            
                // All four helper branches share this prefix: some relic worker holds a relic and
                // this agent holds none. An agent that carries a relic itself falls through to the
                // carrier branches.
                bool relicIsInSomebodyHands = context.Environment.Monument.AnyDistrictWorkerHasResource(
                            ResourceType.Relic, MonumentDistrictType.Relic);

                bool selfHasRelic = context.Subject.Bag.HasAny(ResourceType.Relic);
            
                if (!relicIsInSomebodyHands || selfHasRelic)
                {
                    return false;
                }

                var agentWithRelic = context.Environment.Monument.
                    GetFirstWorkerWithResourceFromDistrict(ResourceType.Relic, 
                        MonumentDistrictType.Relic);

                // The carrier is registered as builder only by the bridge branch further down.
                // This check therefore separates helpers who should wait at the altar from helpers
                // who should follow the carrier.
                bool relicCarrierIsRegisteredAsBuilder = context.Environment.Monument.Monument.Districts.
                                            Get(MonumentDistrictType.Relic).AgentRegistration.
                                            IsRegisteredAsBuilder(agentWithRelic.Id);

                // Each agent gets its own altar position from GetPositionForAgent. object.Equals
                // handles a null on either side without throwing.
                bool isOnAltarPosition = object.Equals(
                                                        context.Environment.Monument.Altar.
                                                                                    GetPositionForAgent(
                                                                                                context.Subject.Id), 
                                                        context.Subject.CurrentPosition);
            
                // At its altar position, with the carrier a builder, the helper only plays the
                // ritual animation; the step changes no model state.
                return relicCarrierIsRegisteredAsBuilder && isOnAltarPosition;
            })
            .Do(BehaviourStep.DeliverRelic_HelpingCarryRelic,_ => Status.Success)
            .AndPerform(AgentAnimation.Ritual)
            .End()
            
            .Condition("Another agent has relic, carrier is registered as builder, is not on altar position", context =>
            {
            
                bool relicIsInSomebodyHands = context.Environment.Monument.AnyDistrictWorkerHasResource(
                    ResourceType.Relic, MonumentDistrictType.Relic);

                bool selfHasRelic = context.Subject.Bag.HasAny(ResourceType.Relic);
            
                if (!relicIsInSomebodyHands || selfHasRelic)
                {
                    return false;
                }

                var agentWithRelic = context.Environment.Monument.
                    GetFirstWorkerWithResourceFromDistrict(ResourceType.Relic, 
                            MonumentDistrictType.Relic);

                bool relicCarrierIsRegisteredAsBuilder = context.Environment.Monument.Monument.Districts.
                                            Get(MonumentDistrictType.Relic).AgentRegistration.
                                            IsRegisteredAsBuilder(agentWithRelic.Id);

                bool isOnAltarPosition = object.Equals(
                                                        context.Environment.Monument.Altar.
                                                                                    GetPositionForAgent(
                                                                                                context.Subject.Id), 
                                                        context.Subject.CurrentPosition);
            
                // Same checks as the branch above but off the altar position. Together the two
                // branches cover every helper case where the carrier is a builder.
                return relicCarrierIsRegisteredAsBuilder && !isOnAltarPosition;
            })
            .GoTo(0,BehaviourStep.DeliverRelic_HelpingCarryRelic, context =>
            {
                // Heads for this agent's own altar position, not the carrier's position or the
                // bridge.
                var position = context.Environment.Monument.Altar.
                                                GetPositionForAgent(context.Subject.Id);

                return context.Environment.Pathfinding.NextTowards(position);
            })
            .End()
            
            .Condition("Another agent has relic, is not on relic carrier", context =>
            {
            
                // Reached only when the two builder branches above did not match. With a relic in
                // another worker's hands, that means the carrier is not registered as a builder
                // yet.
                bool relicIsInSomebodyHands = context.Environment.Monument.AnyDistrictWorkerHasResource(
                    ResourceType.Relic, MonumentDistrictType.Relic);

                bool selfHasRelic = context.Subject.Bag.HasAny(ResourceType.Relic);
            
                if (!relicIsInSomebodyHands || selfHasRelic)
                {
                    return false;
                }

                var agentWithRelic = context.Environment.Monument.
                                    GetFirstWorkerWithResourceFromDistrict(ResourceType.Relic, 
                                                                          MonumentDistrictType.Relic);

                // Only the first relic-holding worker found is compared, so with several carriers
                // every helper gathers on that one.
                return !object.Equals(agentWithRelic.CurrentPosition, 
                                                context.Subject.CurrentPosition);
            })
            .GoTo(1,BehaviourStep.DeliverRelic_HelpingCarryRelic, context =>
            {
            
                var agentWithRelic = context.Environment.Monument.
                                    GetFirstWorkerWithResourceFromDistrict(ResourceType.Relic, 
                                                                          MonumentDistrictType.Relic);
                
                // The carrier's position is looked up each time this runs, so the target moves
                // along with the carrier.
                return context.Environment.Pathfinding.NextTowards(agentWithRelic.CurrentPosition);
            })
            .End()

            .Condition("Another agent has relic, is on relic carrier", context =>
            {
            
                bool relicIsInSomebodyHands = context.Environment.Monument.AnyDistrictWorkerHasResource(
                    ResourceType.Relic, MonumentDistrictType.Relic);

                bool selfHasRelic = context.Subject.Bag.HasAny(ResourceType.Relic);
            
                if (!relicIsInSomebodyHands || selfHasRelic)
                {
                    return false;
                }

                var agentWithRelic = context.Environment.Monument.
                                    GetFirstWorkerWithResourceFromDistrict(ResourceType.Relic, 
                                                                          MonumentDistrictType.Relic);

                // Standing on the carrier's tile, the helper succeeds without moving or changing
                // state. If the carrier moves on, the branch above matches instead.
                return object.Equals(agentWithRelic.CurrentPosition, context.Subject.CurrentPosition);
            })
            .Do(BehaviourStep.DeliverRelic_HelpingCarryRelic, _ => Status.Success)
            .End()
            
            // Delivering:
            .Condition("Agent has relic, is on bridge position, is registered as builder", context =>
            {  
                var relicCarried = context.Subject.Bag.HasAny(ResourceType.Relic);
                
                // All carriers share one bridge position, unlike the per-agent altar positions
                // that helpers use.
                var isOnBridgePosition = object.Equals(context.Environment.Monument.Altar.BridgePosition, context.Subject.CurrentPosition);
            
                var isRegisteredAsBuilder = context.Environment.
                                                    Monument.Monument.Districts.
                                                    Get(MonumentDistrictType.Relic).
                                                    AgentRegistration.
                                                    IsRegisteredAsBuilder(context.Subject.Id);

                // A carrier first arrives at the bridge unregistered and is registered by the
                // branch below. Only on a later run does it match this branch and deliver.
                return relicCarried && isOnBridgePosition && isRegisteredAsBuilder;
            })
           
            .Do(2, BehaviourStep.DeliverRelic_DeliveringRelic,context => context.Balancing.Monument.
                                                                        GetDistrictBalancing(MonumentDistrictType.Relic).
                                                                        TaskBalancing.BuildConstructTimeInTicks,
            context =>
            {
                // The lambda before this one feeds the relic district's BuildConstructTimeInTicks
                // balancing value to this step. The step fails if the agent is builder in no
                // district.
                if (!context.Environment.Monument.Monument.Districts.
                                            TryGetRegisteredDistrictForBuilder(
                                                                            context.Subject.Id,
                                                                            out var district))
                {
                    return Status.Failure;
                }

                // Asks the bag for up to the district's MaxAvailableResourcesToDeliver of its
                // resource. The amount actually returned, not the limit, is what gets delivered.
                var removed = context.Subject.Bag.RemoveUpTo(district.ResourceType, 
                                                            district.MaxAvailableResourcesToDeliver);
                
                district.DeliverResource(removed);
            
                // Removing the builder registration means an agent that still holds relics fails
                // this branch next time. It registers again through the branch below before it can
                // deliver again.
                district.AgentRegistration.UnregisterBuilder(context.Subject.Id);
                
                return Status.Success;
            })
            .AndPerform(AgentAnimation.Ritual)
            .End()

            .Condition("Agent has relic, is on bridge position, is not registered as builder", context =>
            {  
                var relicCarried = context.Subject.Bag.HasAny(ResourceType.Relic);
                
                var isOnBridgePosition = object.Equals(context.Environment.Monument.Altar.BridgePosition, context.Subject.CurrentPosition);
            
                var isRegisteredAsBuilder = context.Environment.
                    Monument.Monument.Districts.
                    Get(MonumentDistrictType.Relic).
                    AgentRegistration.
                    IsRegisteredAsBuilder(context.Subject.Id);

                return relicCarried && isOnBridgePosition && !isRegisteredAsBuilder;
            })

            .Do(BehaviourStep.DeliverRelic_DeliveringRelic, context =>
            {
                var registration = context.Environment.Monument.Monument.Districts.
                    Get(MonumentDistrictType.Relic).AgentRegistration;
                // Repeats the branch condition as a guard, returning Failure for an agent that is
                // already a builder instead of registering it twice.
                if (registration.IsRegisteredAsBuilder(context.Subject.Id))
                {
                    return Status.Failure;
                }
                
                // From here this agent counts as a builder carrier, which moves the helper
                // branches from following it to waiting at their altar positions.
                registration.RegisterBuilder(context.Subject.Id);
                return Status.Success;
            })
            .End()

            .Condition("Agent has relic, is not on bridge position", context =>
            {

                var relicCarried = context.Subject.Bag.HasAny(ResourceType.Relic);
                
                // Covers the last carrier case. With the two branches above, every agent that
                // holds a relic is handled before the fetch branches are reached.
                var isOnBridgePosition = object.Equals(context.Environment.Monument.Altar.BridgePosition, context.Subject.CurrentPosition);
                
                return relicCarried && !isOnBridgePosition;
            })

            .GoTo(3, BehaviourStep.DeliverRelic_DeliveringRelic, context => context.
                    Environment.Pathfinding.NextTowards(context.Environment.Monument.Altar.BridgePosition))
            .AndPerform(AgentAnimation.WalkWithFrontEquipment, FrontEquipment.Relic)
            .End()
            
            .Condition("No agent has relic, is on stockpile", context =>
            {
            
                // Fetching starts only while no relic worker holds a relic, so at most one carry
                // is started at a time from this branch's point of view.
                bool relicIsInSomebodyHands = context.Environment.Monument.AnyDistrictWorkerHasResource(
                    ResourceType.Relic, MonumentDistrictType.Relic);
                
                var isOnStockpile = context.Environment.Monument.IsOnStorageForActiveMonumentResource(context);

                return !relicIsInSomebodyHands && isOnStockpile;
            })
            .Do(BehaviourStep.DeliverRelic_RetrievingRelic, context =>
                    {
                
                        // The action runs on the material-account building the agent stands on,
                        // through Buildings.DoOn. The step reports Success either way.
                        context.Environment.Buildings.DoOn<IHasMaterialAccountBuilding>(building =>
                        {
                            var relicCarryMax = context.Balancing.Monument.GetDistrictBalancing(
                                MonumentDistrictType.Relic).TaskBalancing.MaxResourcesToCarryAtOnce;
                            
                            // At most MaxResourcesToCarryAtOnce relics are taken from the
                            // building's account per fetch.
                            var removed = building.Account.RemoveUpTo(ResourceType.Relic, relicCarryMax);

                           // If the bag cannot take the relics, the agent first moves each
                           // resource from GetIrrelevantResources out of its bag into the
                           // building's account, keeping Food.
                           if (!context.Subject.Bag.CanAdd(ResourceType.Relic, removed))
                            {
                                context.Environment.Monument.GetIrrelevantResources(context).
                                    Where(irrelevantResource => irrelevantResource != ResourceType.Food).
                                    ForEach(irrelevantResource => 
                                        building.Account.
                                        Add(irrelevantResource, 
                                            context.Subject.Bag.RemoveAll(irrelevantResource)));
                            }
                            // The removed relics go into the bag on both paths, after any
                            // resources were returned.
                            context.Subject.Bag.Add(ResourceType.Relic, removed);
                        });
                        
                        return Status.Success;
                    })
            .End()
            
            .Condition("No agent has relic, can see stockpile", context =>
            {
            
                bool relicIsInSomebodyHands = context.Environment.Monument.AnyDistrictWorkerHasResource(
                    ResourceType.Relic, MonumentDistrictType.Relic);
                
                // Needs any material-account building in sight; GoToBuilding then walks toward
                // one.
                var canSeeStockpile = context.Environment.Buildings.IsInSight<IHasMaterialAccountBuilding>();

                return !relicIsInSomebodyHands && canSeeStockpile;
            })
            .GoToBuilding<IHasMaterialAccountBuilding>(4, BehaviourStep.DeliverRelic_RetrievingRelic)
            .End()
        .End()
    .Build();
}

/*
 * Runs the sacrifice ritual at the monument altar through a selector tree keyed on the sacrifice
 * state. PreconditionsMet admits the task while a sacrifice with a victim is past Waiting.
 * Otherwise it admits it only when the active district has nothing left to supply, either from
 * storage or from the agent's bag. The tree picks a victim in state None, walks to the victim and
 * calls TakeVictimToAltar in Waiting, escorts the victim in MovingSacrificeToAltar, and holds the
 * ritual at per-agent altar positions in InProgress. The tree never sets the state itself; it
 * calls those two Sacrifice methods and reacts to the state it reads.
 */
namespace RALVALOR.Core.Tasks.Special.Monument;

using System.Linq;
using RALVALOR.Core.AgentBehaviour;
using RALVALOR.Core.BehaviourTree;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Agents.Equipment;
using RALVALOR.Core.Models.Monument.Sacrificing;
using RALVALOR.Core.Pathfinding;
using RALVALOR.Core.Util.Randomness;

public static class SacrificingTask
{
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

        // A sacrifice that has a victim and is past Waiting admits the task before any district
        // check. This is the same case in which DeliverRelicTask stops starting new fetches.
        if (context.Environment.Monument.Sacrifice.Victim != null && 
            context.Environment.Monument.Sacrifice.State != MonumentSacrificeState.Waiting)
        {
            return true;
        }
        
        // For example, an active district with resources left in storage returns false. So does an
        // agent holding that district's resource when storage is empty.
        if (context.Environment.Monument.ActiveDistrict.IsPresent && (context.Environment.Monument.StorageHasResourcesForActiveDistrict || 
             context.Subject.Bag.HasAny(context.Environment.Monument.ActiveDistrict.Value.ResourceType)))
        {
            return false;
        }

        // With no active district the task is available even before a victim exists; the tree then
        // calls PickRandomVictim while the state is None.
        return true;
    }

    /// <summary>
    /// Branches are checked in the order InProgress, MovingSacrificeToAltar, None, then Waiting.
    /// Each state except None is split by whether the agent already stands on its target tile.
    /// </summary>
    public static readonly INode<Agent> Behaviour = new AgentTreeBuilder(AgentBehaviourTreeId.SacrificingTask)
        .Selector("Sacrificing")
            .Condition("Victim is being sacrificed, agent is at altar", context =>
            {
                // Each agent has its own altar position, so several agents hold the ritual side by
                // side.
                var altarPosition = context.Environment.Monument.Altar.GetPositionForAgent(context.Subject.Id);
                return context.Environment.Monument.Sacrifice.State == MonumentSacrificeState.InProgress &&
                       object.Equals(context.Subject.CurrentPosition, altarPosition);
            })
            .Do(BehaviourStep.Sacrificing_Sacrificing, _ => Status.Success)
            .AndPerform(AgentAnimation.Ritual, RightHandEquipment.None)
            .End()
            
            .Condition("Victim is being sacrificed, agent is not at sacrifice position", context =>
            {
                // Uses the same per-agent altar position as the branch above, so the agent stops
                // moving exactly where that branch matches.
                var altarPosition = context.Environment.Monument.Altar.GetPositionForAgent(context.Subject.Id);
                return context.Environment.Monument.Sacrifice.State == MonumentSacrificeState.InProgress && 
                       !object.Equals(context.Subject.CurrentPosition, altarPosition);
            })
            .GoTo(0, BehaviourStep.Sacrificing_Sacrificing,context => context.Environment.Pathfinding.NextTowards(context.Environment.Monument.Altar.GetPositionForAgent(context.Subject.Id)))
            .End()
            
            .Condition("Victim is being moved to altar, agent is at victim position", context =>
            {
                // Being on the victim's tile leads to a random choice between stepping away and
                // staying put while the victim moves.
                return context.Environment.Monument.Sacrifice.State == MonumentSacrificeState.MovingSacrificeToAltar &&
                       object.Equals(context.Environment.Monument.Sacrifice.Victim.CurrentPosition, context.Subject.CurrentPosition);
            })
                .Random("Agent is at victim, do random movement.")
                    .Probability(_ => 0.25f)
                    .GoTo(1, BehaviourStep.Sacrificing_TakingVictimToAltar,context =>
                                {
                                    // The candidates are positions within distance 1 of the
                                    // victim, excluding the agent's own tile, which here is also
                                    // the victim's tile. With weights 0.25 and 0.75, about one run
                                    // in four the agent steps to a neighbouring position;
                                    // otherwise it stays and only plays the spear walk animation.
                                    var positionToMoveTo = context.Environment.Monument.
                                                                Sacrifice.Victim.
                                                                CurrentPosition.
                                                                WithinDistance(1).
                                                                Where(position => !object.Equals(position, context.Subject.CurrentPosition)).
                                                                TakeRandomOne();

                                    return context.Environment.Pathfinding.NextTowards(positionToMoveTo);
                                })
                        .AndPerform(AgentAnimation.Walk, RightHandEquipment.Spear)
                        .End()
                    .Probability(_ => 0.75f)
                    .Do(BehaviourStep.Sacrificing_TakingVictimToAltar, _ => Status.Success)
                        .AndPerform(AgentAnimation.Walk, RightHandEquipment.Spear)
                        .End()
                    .End()
            .End()
            
            .Condition("Victim is being moved to altar, agent is not at victim position", context =>
            {
                // Agents off the victim's tile walk toward it holding a spear, and the target is
                // re-read each run, so the escort follows the victim as it moves.
                return context.Environment.Monument.Sacrifice.State == MonumentSacrificeState.MovingSacrificeToAltar &&
                       !object.Equals(context.Environment.Monument.Sacrifice.Victim.CurrentPosition, context.Subject.CurrentPosition);
            })
            .GoTo(2, BehaviourStep.Sacrificing_TakingVictimToAltar,context => context.Environment.Pathfinding.NextTowards(context.Environment.Monument.Sacrifice.Victim.CurrentPosition))
            .AndPerform(AgentAnimation.Walk, RightHandEquipment.Spear)
            .End()
            
            .Condition("There is sacrifice victim", context => 
                                context.Environment.Monument.Sacrifice.State == MonumentSacrificeState.None)
            .Do(BehaviourStep.Sacrificing_PickingSacrifice, context =>
                                                        {
                                                            // Runs whenever the state is None, whichever agent
                                                            // reaches this branch first; later agents then see
                                                            // the state that PickRandomVictim leaves.
                                                            context.Environment.Monument.Sacrifice.PickRandomVictim();
                                                            return Status.Success;
                                                        })
            .End()
            
            .Condition("Sacrifice is waiting, agent is not at victim position", context => context.Environment.Monument.Sacrifice.State == MonumentSacrificeState.Waiting &&
                                        !object.Equals(context.Environment.Monument.Sacrifice.Victim.CurrentPosition, context.Subject.CurrentPosition))
            .GoTo(3, BehaviourStep.Sacrificing_GoingToSacrifice,context => context.Environment.Pathfinding.NextTowards(context.Environment.Monument.Sacrifice.Victim.CurrentPosition))
            .End()
            
            .Condition("Sacrifice is waiting, agent is at victim position", context => 
                                        context.Environment.Monument.Sacrifice.State == MonumentSacrificeState.Waiting &&
                                        object.Equals(context.Environment.Monument.Sacrifice.Victim.CurrentPosition, context.Subject.CurrentPosition))
            .Do(BehaviourStep.Sacrificing_Sacrificing, context =>
                                                        {
                                                            // Only an agent standing on the victim's tile starts
                                                            // the move to the altar; agents still walking there
                                                            // use the branch above.
                                                            context.Environment.Monument.Sacrifice.TakeVictimToAltar();
                                                            return Status.Success;
                                                        })
            .End()                            
        .End()
    .Build();
}

using System.Linq;
using RALVALOR.Core.AgentBehaviour;
using RALVALOR.Core.BehaviourTree;
using RALVALOR.Core.Models;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings.Types;
using RALVALOR.Core.Pathfinding;
using RALVALOR.Core.Models.Rituals;

namespace RALVALOR.Core.Tasks.Needs
{
    /// <summary>
    /// The selector tries branches in order. The Cooldown check comes first, so a joined agent
    /// leaves before any later branch can keep it in the ritual.
    /// </summary>
    public static class AttendRitualTask
    {
        public static readonly INode<Agent> Behaviour = new AgentTreeBuilder(AgentBehaviourTreeId.AttendRitualTask)
            .Selector("Select")
            // Check if on a building that has a ritual in cooldown
            .IsOnBuilding<SpiritLodge>((context, spiritLodge) => spiritLodge.Ritual.Status == RitualStatus.Cooldown && spiritLodge.Ritual.HasJoined(context.Subject))
            // Leave the ritual
            .Do(BehaviourStep.None, context =>
            {
                var agent = context.Subject;
                // Leaves the first SpiritLodge in the building list. If there is none, the ?.
                // skips the call.
                context.Environment.Buildings.All<SpiritLodge>().FirstOrDefault()?.Ritual.Leave(agent);
                // Clearing the behaviour ends the task once the ritual has cooled down.
                context.Subject.CurrentBehaviour = BehaviourType.None;
                return Status.Success;
            })
            .End()
            // Check if a nearby building has a ritual that is ending
            .IsBuildingInSight<SpiritLodge>((context, spiritLodge) => spiritLodge.Ritual.Status == RitualStatus.Ending && spiritLodge.Ritual.HasJoined(context.Subject))
            // Continue the ritual
            .Do(BehaviourStep.AttendRitual_EndingRitual)
            .AndPerform(AgentAnimation.Idle)
            .End()
            // Check if on a building that has a ritual in calling the tribe state and the agent has already joined
            .IsOnBuilding<SpiritLodge>((context, spiritLodge) => spiritLodge.Ritual.Status == RitualStatus.CallingTheTribe && spiritLodge.Ritual.HasJoined(context.Subject))
            // Continue the ritual
            .Do(BehaviourStep.AttendRitual_JoiningRitual)
            .AndPerform(AgentAnimation.Idle)
            .End()
            // Check if on a building that has a ritual in calling the tribe state
            .IsOnBuilding<SpiritLodge>((context, spiritLodge) => spiritLodge.Ritual.Status == RitualStatus.CallingTheTribe && !spiritLodge.Ritual.HasJoined(context.Subject))
            // Join the ritual
            .Do(BehaviourStep.AttendRitual_JoiningRitual, context =>
            {
                var agent = context.Subject;
                // Joins the first SpiritLodge in the building list, the same lookup the leave
                // branch uses.
                context.Environment.Buildings.All<SpiritLodge>().FirstOrDefault()?.Ritual.Join(agent);
                return Status.Success;
            })
            .AndPerform(AgentAnimation.Idle)
            .End()
            // Check if on a building that has a ritual that is ongoing and the agent has already joined.
            .IsOnBuilding<SpiritLodge>((context, spiritLodge) => spiritLodge.Ritual.Status == RitualStatus.Ongoing && spiritLodge.Ritual.HasJoined(context.Subject))
            // Continue the ritual
            .Do(BehaviourStep.AttendRitual_CelebratingRitual)
            .AndPerform(AgentAnimation.Ritual)
            .End()
            // Check if a nearby building has a ritual that is still in calling the tribe state
            .IsBuildingInSight<SpiritLodge>()
            .And(context => context.Environment.Buildings.IsInSight<SpiritLodge>(spiritLodge => spiritLodge.Ritual.Status == RitualStatus.CallingTheTribe))
            // Go to the spirit lodge
            .GoToBuilding<SpiritLodge>(1, BehaviourStep.AttendRitual_JoiningRitual)
            .AndPerform(AgentAnimation.Walk)
            .OnAbort(context =>
            {
                var agent = context.Subject;
                // If the walk is aborted, Leave is called, so the agent is not left counted in a
                // ritual it never reached.
                context.Environment.Buildings.DoOn<SpiritLodge>((building) =>
                {
                    building.Ritual.Leave(agent);
                });
            })
            .End()
            .Condition("Else", _ => true)
            // We generally shouldn't hit this node, but on the off chance that we do, force the agent out of the task
            .Do(BehaviourStep.None, context =>
            {
                // This fallback ends the task, so the agent is not stuck when no ritual branch
                // applies.
                context.Subject.CurrentBehaviour = BehaviourType.None;
                return Status.Success;
            })
            .End()
            .End()
            .Build();
    }
}

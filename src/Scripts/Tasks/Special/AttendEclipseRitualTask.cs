using RALVALOR.Core.AgentBehaviour;
using RALVALOR.Core.BehaviourTree;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.EclipseRituals;

namespace RALVALOR.Core.Tasks.Special
{
    /// <summary> The agent answers the eclipse ritual's call: goes to the ritual building, joins, celebrates and leaves at cooldown. </summary>
    public static class AttendEclipseRitualTask
    {
        public static readonly INode<Agent> Behaviour = new AgentTreeBuilder(AgentBehaviourTreeId.AttendEclipseRitualTask)
            .Selector("Select")
            // Check if on a building whose eclipse ritual is in cooldown and the agent has joined
            .IsOnBuilding<IEclipseRitualBuilding>((context, building) => building.EclipseRitual.Status == EclipseRitualStatus.Cooldown && building.EclipseRitual.HasJoined(context.Subject))
            // Leave the eclipse ritual
            .Do(BehaviourStep.None, context =>
            {
                var agent = context.Subject;
                context.Environment.Buildings.DoOn<IEclipseRitualBuilding>(building => building.EclipseRitual.HasJoined(agent), building => building.EclipseRitual.Leave(agent));
                agent.CurrentBehaviour = BehaviourType.None;
                return Status.Success;
            })
            .End()
            // Check if a nearby eclipse ritual the agent has joined is ending
            .IsBuildingInSight<IEclipseRitualBuilding>((context, building) => building.EclipseRitual.Status == EclipseRitualStatus.Ending && building.EclipseRitual.HasJoined(context.Subject))
            .Do(BehaviourStep.AttendEclipseRitual_EndingEclipseRitual)
            .AndPerform(AgentAnimation.Idle)
            .End()
            // Check if on a building whose eclipse ritual calls the tribe and the agent has already joined
            .IsOnBuilding<IEclipseRitualBuilding>((context, building) => building.EclipseRitual.Status == EclipseRitualStatus.CallingTheTribe && building.EclipseRitual.HasJoined(context.Subject))
            .Do(BehaviourStep.AttendEclipseRitual_JoiningEclipseRitual)
            .AndPerform(AgentAnimation.Idle)
            .End()
            // Check if on a building whose eclipse ritual calls the tribe
            .IsOnBuilding<IEclipseRitualBuilding>((context, building) => building.EclipseRitual.Status == EclipseRitualStatus.CallingTheTribe && !building.EclipseRitual.HasJoined(context.Subject))
            // Join the eclipse ritual
            .Do(BehaviourStep.AttendEclipseRitual_JoiningEclipseRitual, context =>
            {
                var agent = context.Subject;
                context.Environment.Buildings.DoOn<IEclipseRitualBuilding>(building => building.EclipseRitual.Status == EclipseRitualStatus.CallingTheTribe && !building.EclipseRitual.HasJoined(agent), building => building.EclipseRitual.Join(agent));
                return Status.Success;
            })
            .AndPerform(AgentAnimation.Idle)
            .End()
            // Check if on a building whose eclipse ritual is ongoing and the agent has joined
            .IsOnBuilding<IEclipseRitualBuilding>((context, building) => building.EclipseRitual.Status == EclipseRitualStatus.Ongoing && building.EclipseRitual.HasJoined(context.Subject))
            .Do(BehaviourStep.AttendEclipseRitual_CelebratingEclipseRitual)
            .AndPerform(AgentAnimation.Ritual)
            .End()
            // Check if a nearby eclipse ritual calls the tribe or was joined, then go there
            .IsBuildingInSight<IEclipseRitualBuilding>((context, building) => building.EclipseRitual.Status == EclipseRitualStatus.CallingTheTribe || building.EclipseRitual.HasJoined(context.Subject))
            .GoToBuilding<IEclipseRitualBuilding>(1, BehaviourStep.AttendEclipseRitual_JoiningEclipseRitual, (context, building) => building.EclipseRitual.Status == EclipseRitualStatus.CallingTheTribe || building.EclipseRitual.HasJoined(context.Subject))
            .End()
            .Condition("Else", _ => true)
            // Force the agent out of the task when no eclipse ritual is left to attend
            .Do(BehaviourStep.None, context =>
            {
                context.Subject.CurrentBehaviour = BehaviourType.None;
                return Status.Success;
            })
            .End()
            .End()
            .Build();
    }
}

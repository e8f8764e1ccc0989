/*
 * Runs the shaman's work at the spirit lodge as a selector tree driven by the lodge's ritual
 * status. While the tribe is being called the agent joins the ritual, while it is ongoing it plays
 * the ritual animation, and while it is ending a joined agent leaves. With no ritual step to take,
 * it waits on the lodge, walks to the lodge if it is in sight, or otherwise drops its behaviour.
 */
using System;
using System.Linq;
using RALVALOR.Core.AgentBehaviour;
using RALVALOR.Core.BehaviourTree;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Agents.Equipment;
using RALVALOR.Core.Models.Buildings.Types;
using RALVALOR.Core.Models.Medicine.Effects;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Models.Rituals;

namespace RALVALOR.Core.Tasks.Buildings
{
	public class SpiritLodgeTaskNew
	{
		/// <summary>
		/// The task is offered only while the assigned spirit lodge is in sight.
		/// </summary>
		public static bool PreconditionFulfilled(Context<Agent> context) =>
			context.Environment.AssignedBuildings.IsInSight<SpiritLodge>();

		public static readonly INode<Agent> Behaviour = new AgentTreeBuilder(
			AgentBehaviourTreeId.SpiritLodgeTask
			).Selector("Select")
			.IsOnAssignedBuilding<SpiritLodge>(((_, spiritLodge) =>
				spiritLodge.Ritual.Status == RitualStatus.Ongoing
			))
				.Do(BehaviourStep.SpiritLodge_ConductingRitual, _ => Status.Success)
				.AndPerform(AgentAnimation.RitualShaman)
			.End()
			.IsOnAssignedBuilding<SpiritLodge>((_, spiritLodge) =>
				spiritLodge.Ritual.Status == RitualStatus.CallingTheTribe
			)
				.Do(BehaviourStep.SpiritLodge_CallingTheTribe, context =>
				{
					var agent = context.Subject;
					// The lodge is looked up again here rather than passed from the branch
					// condition, so a missing lodge makes the step fail instead of throwing.
					if (context.Environment.AssignedBuildings.All<SpiritLodge>()
						.FirstOrDefault() is not { } spiritLodge)
					{
						return Status.Failure;
					}
					
					// Join is called only while HasJoined reports the agent absent, so repeated
					// ticks during CallingTheTribe do not join it again.
					if (!spiritLodge.Ritual.HasJoined(agent))
					{
						spiritLodge.Ritual.Join(agent);
					}
					return Status.Success;
				})
					.AndPerform(AgentAnimation.IdleShaman)
			.End()
			.IsOnAssignedBuilding<SpiritLodge>((context, spiritLodge) =>
			{
				// Only joined agents take this leaving branch; an agent that never joined falls
				// through to the waiting branch.
				var ritual = spiritLodge.Ritual;
				return ritual.Status == RitualStatus.Ending 
				       && ritual.HasJoined(context.Subject);
			})
				.Do(BehaviourStep.SpiritLodge_ConductingRitual, context =>
				{
					var agent = context.Subject;
					if (context.Environment.AssignedBuildings.All<SpiritLodge>()
						.FirstOrDefault() is not { } spiritLodge)
					{
						return Status.Failure;
					}
					spiritLodge.Ritual.Leave(agent);
					return Status.Success;
				})
					.AndPerform(AgentAnimation.RitualShaman)
			.End()
			.IsOnAssignedBuilding<SpiritLodge>()
				.Do(BehaviourStep.SpiritLodge_WaitingToStartRitual, _ => Status.Success)
					.AndPerform(AgentAnimation.IdleShaman)
			.End()
			.IsAssignedBuildingInSight<SpiritLodge>()
				.GoToAssignedBuilding<SpiritLodge>(2,
					BehaviourStep.SpiritLodge_GoingToSpiritLodge)
			.End()
			.Condition("Else", _ => true)
				.Do(BehaviourStep.None, context =>
				{
					// Reached only when the agent is neither on the lodge nor in sight of it; the
					// behaviour is cleared and the step still reports success.
					context.Subject.CurrentBehaviour = BehaviourType.None;
					return Status.Success;
				})
					.AndPerform(AgentAnimation.Stand)
			.End()
			.End()
		.Build();
	}
}

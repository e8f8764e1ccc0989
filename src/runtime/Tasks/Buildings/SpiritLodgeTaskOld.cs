/*
 * Builds a spirit lodge tree for the shaman that combines medicine delivery with ritual work. An
 * agent carrying medicine unloads it into the lodge's colour distributions if it is on the lodge,
 * or walks there. The ritual branches then act on an agent standing on one of the lodge's
 * RitualPositions: it joins while the tribe is called, performs while the ritual is ongoing and
 * leaves during cooldown, and an agent elsewhere is sent to such a position. Later branches let
 * the agent stand on the lodge, walk back to it, or reset its behaviour. Because the medicine
 * branches come first, an agent holding medicine handles it before any ritual.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.AgentBehaviour;
using RALVALOR.Core.BehaviourTree;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Agents.Equipment;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Buildings.Types;
using RALVALOR.Core.Models.Medicine.Effects;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Models.Rituals;

namespace RALVALOR.Core.Tasks.Buildings
{
	public static class SpiritLodgeTaskOld
	{
		/// <summary>
		/// Same gate as SpiritLodgeTaskNew: the assigned lodge must be in sight.
		/// </summary>
		public static bool PreconditionFulfilled(Context<Agent> context) =>
			context.Environment.AssignedBuildings.IsInSight<SpiritLodge>();

		private static bool AnyMedicineToCollectAvailable(
			SpiritLodge spiritLodge,
			IHasMedicineAccountBuilding building
		)
		{
			return false;
		}

		/// <summary>
		/// Branches are tried top to bottom and the first whose condition holds runs. The three
		/// walking branches differ only in which medicine they test and which FrontEquipment is
		/// shown, so a bag with both red and yellow walks showing red.
		/// </summary>
		public static readonly INode<Agent> Behaviour = new AgentTreeBuilder(
			AgentBehaviourTreeId.SpiritLodgeTaskOld
			).Selector("Select")
			.IsOnAssignedBuilding<SpiritLodge>()
				.And(context => context.Subject.Bag.HasAnyMedicine())
					.Do(BehaviourStep.SpiritLodge_CollectingMedicine, context =>
					{
						// Each colour is handled in the same way: read the bag amount, deliver it
						// to the matching distribution, then remove it. For example, 3 red and 0
						// yellow deliver 3 to Red and 0 to Yellow.
						context.Environment.AssignedBuildings.DoOn<SpiritLodge>(building =>
						{
							var storage = context.Subject.Bag;

							// The amount is read before Deliver and Remove so that both use the
							// same value; removing first would leave nothing to deliver.
							float amountRed = storage.Amount(ResourceType.RedMedicine);
							building.MedicineDistributions
								.GetDistribution(MedicineConsumptionType.Red)
								.Deliver(amountRed);
							storage.Remove(ResourceType.RedMedicine, amountRed);

							float amountYellow = storage.Amount(ResourceType.YellowMedicine);
							building.MedicineDistributions
								.GetDistribution(MedicineConsumptionType.Yellow)
								.Deliver(amountYellow);
							storage.Remove(ResourceType.YellowMedicine, amountYellow);

							float amountGreen = storage.Amount(ResourceType.GreenMedicine);
							building.MedicineDistributions
								.GetDistribution(MedicineConsumptionType.Green)
								.Deliver(amountGreen);
							storage.Remove(ResourceType.GreenMedicine, amountGreen);
						});
						// The behaviour is cleared right after unloading instead of moving on to a
						// ritual branch in the same step.
						context.Subject.CurrentBehaviour = BehaviourType.None;
						return Status.Success;
					})
						.AndPerform(AgentAnimation.Stand)
			.End()
			.IsAssignedBuildingInSight<SpiritLodge>()
				.And(context => context.Subject.Bag.HasAny(ResourceType.RedMedicine))
					.GoToAssignedBuilding<SpiritLodge>(1, BehaviourStep.SpiritLodge_CollectingMedicine)
						.AndPerform(AgentAnimation.WalkWithFrontEquipment, (
							FrontEquipment.RedMedicine
						))
			.End()
			.IsAssignedBuildingInSight<SpiritLodge>()
				.And(context => context.Subject.Bag.HasAny(ResourceType.YellowMedicine))
					.GoToAssignedBuilding<SpiritLodge>(2, BehaviourStep.SpiritLodge_CollectingMedicine)
						.AndPerform(AgentAnimation.WalkWithFrontEquipment, (
							FrontEquipment.YellowMedicine
						))
			.End()
			.IsAssignedBuildingInSight<SpiritLodge>()
				.And(context => context.Subject.Bag.HasAny(ResourceType.GreenMedicine))
					.GoToAssignedBuilding<SpiritLodge>(3, BehaviourStep.SpiritLodge_CollectingMedicine)
						.AndPerform(AgentAnimation.WalkWithFrontEquipment, (
							FrontEquipment.GreenMedicine
						))
			.End()
			.IsOnSpecialPositionOfBuilding<SpiritLodge>("Ritual is starting and shaman is in position",
				spiritLodge => spiritLodge.RitualPositions,
				(_, spiritLodge) =>
					spiritLodge.Ritual.Status == RitualStatus.CallingTheTribe
			)
				.Do(BehaviourStep.SpiritLodge_CallingTheTribe, context =>
				{
					var agent = context.Subject;
					var spiritLodge = context.Environment.Buildings.All<SpiritLodge>().FirstOrDefault();
					// Join is called only while HasJoined is false, so ticks spent on a ritual
					// position during CallingTheTribe add the agent once.
					if (!spiritLodge.Ritual.HasJoined(agent))
					{
						spiritLodge.Ritual.Join(agent);
					}
					return Status.Success;
				})
					.AndPerform(AgentAnimation.IdleShaman)
			.End()
			.IsOnSpecialPositionOfBuilding<SpiritLodge>("Ritual is ongoing and shaman is in position",
				spiritLodge => spiritLodge.RitualPositions,
				(_, spiritLodge) => spiritLodge.Ritual.Status == RitualStatus.Ongoing
			)
				.Do(BehaviourStep.SpiritLodge_ConductingRitual, _ => Status.Success)
					.AndPerform(AgentAnimation.RitualShaman)
			.End()
			.IsOnSpecialPositionOfBuilding<SpiritLodge>(
				"Has ritual just finished and shaman is still in it.", 
				spiritLodge => spiritLodge.RitualPositions,
				(context, spiritLodge) =>
				{
					// Leaving is tied to Cooldown and to agents that joined; other agents on a
					// ritual position fall through to later branches.
					var ritual = spiritLodge.Ritual;
					return ritual.Status == RitualStatus.Cooldown
					       && ritual.HasJoined(context.Subject);
				}
			)
				.Do(BehaviourStep.SpiritLodge_ConductingRitual, context =>
				{
					var agent = context.Subject;
					var spiritLodge = context.Environment.Buildings.All<SpiritLodge>().FirstOrDefault();
					// The null-conditional skips Leave when no lodge is found, and the step
					// reports success either way.
					spiritLodge?.Ritual.Leave(agent);
					return Status.Success;
				})
					.AndPerform(AgentAnimation.RitualShaman)
			.End()
			.IsAssignedBuildingInSight<SpiritLodge>((_, spiritLodge) =>
				spiritLodge.Ritual.Status == RitualStatus.CallingTheTribe
			)
				.GoToSpecialPositionOfBuilding<SpiritLodge>(4,
					BehaviourStep.SpiritLodge_CallingTheTribe, spiritLodge => spiritLodge.RitualPositions)
			.End()
			.IsAssignedBuildingInSight<SpiritLodge>((_, spiritLodge) =>
				spiritLodge.Ritual.Status == RitualStatus.Ongoing
			)
				.GoToSpecialPositionOfBuilding<SpiritLodge>(5,
					BehaviourStep.SpiritLodge_ConductingRitual, spiritLodge => spiritLodge.RitualPositions)
			.End()
			.IsBuildingInSight<IHasMedicineAccountBuilding>(
				(context, building) => AnyMedicineToCollectAvailable(
					(SpiritLodge)context.Subject.AssignedBuilding.Value, building
					))
				.GoToBuilding<IHasMedicineAccountBuilding>(6,
					BehaviourStep.SpiritLodge_CollectingMedicine, 
					(context, building) => AnyMedicineToCollectAvailable(
						(SpiritLodge)context.Subject.AssignedBuilding.Value, building
					)
				)
			.End()
			.IsOnAssignedBuilding<SpiritLodge>()
				.Do(BehaviourStep.None, context =>
				{
					// An agent on the lodge that has no medicine and no ritual step stands and
					// gives up this behaviour.
					context.Subject.CurrentBehaviour = BehaviourType.None;
					return Status.Success;
				})
					.AndPerform(AgentAnimation.Stand)
			.End()
			.IsAssignedBuildingInSight<SpiritLodge>()
				.GoToAssignedBuilding<SpiritLodge>(7,
					BehaviourStep.SpiritLodge_CollectingMedicine)
			.End()
			.Condition("Else", _ => true)
				.Do(BehaviourStep.None, context =>
				{
					// Catches agents that are neither on the lodge nor in sight of it.
					context.Subject.CurrentBehaviour = BehaviourType.None;
					return Status.Success;
				})
					.AndPerform(AgentAnimation.Stand)
			.End()
			.End()
			.Build();
	}
}

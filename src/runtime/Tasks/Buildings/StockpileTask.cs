/*
 * Moves stone and wood into the agent's assigned stockpile. PreconditionFulfilled requires the
 * stockpile to be in sight. If the bag holds no materials, it also requires some building with
 * local storage in sight that holds materials. The tree then unloads when the agent is on the
 * stockpile, walks there while the bag is not empty, empties a storage building the agent stands
 * on into its bag, or walks to a storage building with materials, with candidates weighed by their
 * FillRatio.
 */
using RALVALOR.Core.AgentBehaviour;
using RALVALOR.Core.BehaviourTree;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Buildings.Types;
using RALVALOR.Core.Models.ResourceStorages;

namespace RALVALOR.Core.Tasks.Buildings
{
	public static class StockpileTask
	{
		public static bool PreconditionFulfilled(Context<Agent> context)
		{
			var buildings = context.Environment.AssignedBuildings;
			var agentBag = context.Subject.Bag;
			// An empty bag needs a source in sight. For example, with the bag empty and no stocked
			// storage visible, the result is false even if the stockpile is visible.
			if (!agentBag.HasAnyMaterials())
			{
				var anyMaterialToStock = context.Environment.Buildings
					.IsInSight<IHasLocalStorage>(
						storage => storage.LocalStorage.HasAnyMaterials()
					);
				if (!anyMaterialToStock)
				{
					return false;
				}
			}
			return buildings.IsInSight<Stockpile>();
		}

		public static readonly INode<Agent> Behaviour = new AgentTreeBuilder(
			AgentBehaviourTreeId.StockpileTask)
			.Selector("Select")
				.IsOnAssignedBuilding<Stockpile>()
					.And(context => context.Subject.Bag.HasAnyMaterials())
						.Do(BehaviourStep.Stockpile_CollectingMaterials, context =>
						{
							context.Environment.Buildings.DoOn<Stockpile>(building =>
							{
								var storage = building.Account;
								var bag = context.Subject.Bag;
								// Only Stone and Wood are transferred; any other resource stays in
								// the bag.
								bag.TransferAllTo(ResourceType.Stone, storage);
								bag.TransferAllTo(ResourceType.Wood, storage);
							});
							context.Subject.CurrentBehaviour = BehaviourType.None;
							return Status.Success;
						})
							.AndPerform(AgentAnimation.Stand)
				.End()
				.IsAssignedBuildingInSight<Stockpile>()
					.And(context => context.Subject.Bag.HasAny())
						.GoToAssignedBuilding<Stockpile>(1,
							BehaviourStep.Stockpile_CollectingMaterials)
				.End()
				.IsOnBuilding<IHasLocalStorage, float>(
					(_, building) => building.LocalStorage.HasAnyMaterials(),
					building => building.LocalStorage.FillRatio)
					.Do(BehaviourStep.Stockpile_CollectingMaterials, context =>
					{
						// Materials move from the building's LocalStorage into the bag. The
						// behaviour is not reset here, so on a later pass the walking branch can
						// carry the loaded agent to the stockpile.
						context.Environment.Buildings.DoOn<IHasLocalStorage>(building =>
						{
							var storage = building.LocalStorage;
							var bag = context.Subject.Bag;
							storage.TransferAllTo(ResourceType.Stone, bag);
							storage.TransferAllTo(ResourceType.Wood, bag);
						});
						return Status.Success;
					})
						.AndPerform(AgentAnimation.Stand)
				.End()
				.IsBuildingInSight<IHasLocalStorage>((_, storage) => storage.LocalStorage.HasAnyMaterials())
					.GoToBuilding<IHasLocalStorage, float>(2,
						BehaviourStep.Stockpile_CollectingMaterials, (_, storage) => storage.LocalStorage.HasAnyMaterials(),
						building => building.LocalStorage.FillRatio)
				.End()
				.Condition("Else", _ => true)
					.Do(BehaviourStep.None, context =>
					{
						// Reached when there is nothing to unload and no source building in sight;
						// the agent idles with its behaviour cleared.
						context.Subject.CurrentBehaviour = BehaviourType.None;
						return Status.Success;
					})
						.AndPerform(AgentAnimation.Idle)
				.End()
			.End()
			.Build();
	}
}

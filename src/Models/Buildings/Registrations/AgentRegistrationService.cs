/*
 * Assigns agents to worker buildings and releases them from work and tent beds in response to
 * building, agent and outpost caravan events. Initialize wires every subscription and must run
 * before any events are handled. Every handler returns early while a save game is restoring, so
 * restored assignments are left as loaded. Assignment goes through agent.AssignToBuilding and
 * UnassignFromBuilding, while free capacity is read from each building's Workers registration.
 */
using System;
using System.Linq;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings.Assignments;
using RALVALOR.Core.Models.Buildings.Types;
using RALVALOR.Core.Models.Caravan;
using RALVALOR.Core.Persistence;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.UniRx;
using UniRx;
using Zenject;

namespace RALVALOR.Core.Models.Buildings.Registrations
{
	public class AgentRegistrationService : IInitializable
	{
		private readonly IBuildingService _buildingService;
		private readonly IAgentService _agentService;
		private readonly ISaveGamePersistenceStatusService _saveGamePersistenceStatusService;
		private readonly ICaravanService _caravanService;

		[Inject]
		public AgentRegistrationService(IBuildingService buildingService, IAgentService agentService, ISaveGamePersistenceStatusService saveGamePersistenceStatusService, ICaravanService caravanService)
		{
			_buildingService = buildingService;
			_agentService = agentService;
			_saveGamePersistenceStatusService = saveGamePersistenceStatusService;
			_caravanService = caravanService;
		}

		#region Initialize

		public void Initialize()
		{
			_buildingService.OnBuildingDestroyedAsObservable().Subscribe(OnBuildingDestroyed).AddToScene();
			_buildingService.OnBuildingPlacedAsObservable().Subscribe(OnBuildingPlaced).AddToScene();
			// When a building's assignable-agents modifiers change, the building is resized and
			// refilled.
			_buildingService.Observe(building => building.Modifiers.NumberOfAssignableAgentsModifications.OnChangedAsObservable().Select(_ => building)).Subscribe(OnBuildingAssignableAgentsChanged).AddToScene();
			// Buildings without workers map to an empty stream, so only worker buildings reach
			// OnBuildingRegistrationChanged.
			_buildingService.Observe(building => building is IWorkersBuilding workersBuilding ? workersBuilding.Workers.OnChangedAsObservable().Select(_ => workersBuilding) : Observable.Empty<IWorkersBuilding>()).Subscribe(OnBuildingRegistrationChanged).AddToScene();
			_buildingService.Observe(building => building.Activatable.OnChangedAsObservable().Select(_ => building)).Subscribe(OnBuildingActiveStatusChanged).AddToScene();
			_agentService.OnAgentSpawnedAsObservable().Subscribe(OnAgentSpawned).AddToScene();
			_agentService.OnAgentDisappearedAsObservable().Select(tuple => tuple.Item1).Subscribe(OnAgentDisappeared).AddToScene();
			// A reappearing agent is treated like a newly spawned one and is offered a workplace.
			_agentService.OnAgentReappearedAsObservable().Select(tuple => tuple.Item1).Subscribe(OnAgentSpawned).AddToScene();
			_agentService.OnAgentQuadrantIdChangedAsObservable().Subscribe(OnAgentQuadrantIdChanged).AddToScene();
			_agentService.OnAgentBecameInsaneAsObservable().Subscribe(OnAgentBecomeInsane).AddToScene();
			// Only outpost caravans release their agents into the settlement when destroyed.
			_caravanService.OnCaravanDestroyedAsObservable().Where(caravan => caravan.Type == CaravanType.Outpost).Subscribe(OnCaravanDestroyed).AddToScene();
		}

		#endregion

		#region Building Callbacks

		private void OnBuildingPlaced(IBuilding building)
		{
			if (SaveGameIsRestoring)
			{
				return;
			}
			// Inactive buildings are not filled here. They are filled by
			// OnBuildingActiveStatusChanged once activated.
			if (building is not IWorkersBuilding workersBuilding || !building.Active)
			{
				return;
			}
			RegisterAvailableWorkers(workersBuilding);
		}

		private void OnBuildingDestroyed(IBuilding building)
		{
			if (SaveGameIsRestoring)
			{
				return;
			}

			// A building that implements both worker interfaces has both its primary and secondary
			// workers released.
			if (building is IWorkersBuilding workersBuilding)
			{
				UnregisterAllWorkers(workersBuilding);
			}

			if (building is ISecondaryWorkersBuilding secondaryWorkersBuilding)
			{
				UnregisterAllWorkers(secondaryWorkersBuilding);
			}
		}

		private void OnBuildingAssignableAgentsChanged(IBuilding building)
		{
			if (SaveGameIsRestoring)
			{
				return;
			}

			// The switch takes the first matching case. A building that is both a workers and a
			// beds building only has its Workers capacity updated.
			switch (building)
			{
				case IWorkersBuilding workersBuilding:
					// Capacity is set before refilling so the new slots count. For example,
					// raising capacity from 2 to 4 with 2 registrants leaves CapacityLeft at 2, so
					// up to two idle agents join.
					workersBuilding.Workers.Capacity = building.NumberOfAssignableAgents;
					RegisterAvailableWorkers(workersBuilding);
					break;
				case IBedsBuilding bedsBuilding:
					bedsBuilding.Beds.Capacity = building.NumberOfAssignableAgents;
					break;
			}
		}

		private void OnBuildingActiveStatusChanged(IBuilding building)
		{
			if (SaveGameIsRestoring)
			{
				return;
			}

			// Activating a worker building fills it, and deactivating it releases its workers.
			// Beds are cleared only for non-worker buildings that become inactive, and activating
			// a beds building does nothing here.
			switch (building)
			{
				case IWorkersBuilding workersBuilding when building.Active:
					RegisterAvailableWorkers(workersBuilding);
					break;
				case IWorkersBuilding workersBuilding when !building.Active:
					UnregisterAllWorkers(workersBuilding);
					break;
				case IBedsBuilding bedsBuilding when !building.Active:
					UnregisterAllSleepers(bedsBuilding);
					break;
			}
		}

		private void OnCaravanDestroyed(ICaravan caravan)
		{
			if (SaveGameIsRestoring)
			{
				return;
			}
			
			// Each agent from the destroyed outpost is offered the first worker building with a
			// free slot.
			caravan.Agents.ForEach(RegisterAtBuildingHavingCapacityLeft);
		}

		private void OnBuildingRegistrationChanged(IWorkersBuilding workersBuilding)
		{
			if (SaveGameIsRestoring)
			{
				return;
			}
			// The registration observable emits once on subscription as well as on each change, so
			// this also fills free slots as soon as the building is observed.
			if (workersBuilding.Workers.CapacityLeft > 0)
			{
				RegisterAvailableWorkers(workersBuilding);
			}
		}

		#endregion

		#region Agent Callbacks

		private void OnAgentSpawned(Agent agent)
		{
			if (SaveGameIsRestoring)
			{
				return;
			}
			RegisterAtBuildingHavingCapacityLeft(agent);
		}

		private void OnAgentDisappeared(Agent agent)
		{
			if (SaveGameIsRestoring)
			{
				return;
			}
			// Tent beds are released even when the agent has no workplace.
			UnregisterFromAllTents(agent);
			if (agent.AssignedBuilding.IsEmpty)
			{
				return;
			}
			UnregisterWorker(agent);
		}

		private void OnAgentQuadrantIdChanged(Agent agent)
		{
			if (SaveGameIsRestoring)
			{
				return;
			}
			RegisterAtBuildingHavingCapacityLeft(agent);
		}

		private void OnAgentBecomeInsane(Agent agent)
		{
			if (SaveGameIsRestoring)
			{
				return;
			}
			UnregisterFromAllTents(agent);
			// Unlike disappearance, the workplace is cleared without first checking that one is
			// assigned.
			UnregisterWorker(agent);
		}

		#endregion

		#region Worker Registration

		private void RegisterAvailableWorkers(IWorkersBuilding workersBuilding)
		{
			if (workersBuilding.Active == false)
			{
				return;
			}
			if (workersBuilding.Workers.IsAutoRegister == false)
			{
				return;
			}
			// capacityLeft is a local snapshot that is decremented per assignment. With 3 free
			// slots, only the first three eligible unassigned agents are registered. Returning
			// inside the lambda skips a single agent rather than stopping the iteration.
			var registration = workersBuilding.Workers;
			var capacityLeft = registration.CapacityLeft;
			_agentService.ForEach(agent =>
			{
				if (capacityLeft <= 0)
				{
					return;
				}
				if (agent.AssignedBuilding.IsEmpty && agent.CanBeAssignedToBuilding(workersBuilding, AgentBuildingAssignmentType.Normal))
				{
					RegisterWorker(workersBuilding, agent);
					capacityLeft--;
				}
			}, false);
		}

		/// <summary>
		/// The agent is registered at the first building, in service order, that is active,
		/// auto-registers, has room and accepts the agent. The break limits this to one
		/// registration.
		/// </summary>
		private void RegisterAtBuildingHavingCapacityLeft(Agent agent)
		{
			if (agent.CanBeAssignedToAnyBuilding == false)
			{
				return;
			}
			var workersBuildings = _buildingService.GetBuildingsOfType<IWorkersBuilding>();
			foreach (var workersBuilding in workersBuildings)
			{
				if (workersBuilding.Active && workersBuilding.Workers.HasCapacityLeft && workersBuilding.Workers.IsAutoRegister && agent.CanBeAssignedToBuilding(workersBuilding, AgentBuildingAssignmentType.Normal))
				{
					RegisterWorker(workersBuilding, agent);
					break;
				}
			}
		}

		private void UnregisterAllWorkers(IWorkersBuilding workersBuilding)
		{
			// The registrants are captured before any are unassigned. Reassignment runs as a
			// second pass, after the whole building has been emptied.
			var registrants = workersBuilding.Workers.Registrants;
			foreach (var registrant in registrants)
			{
				UnregisterWorker(registrant);
			}
			registrants.ForEach(RegisterAtBuildingHavingCapacityLeft);
		}
		
		private void UnregisterAllWorkers(ISecondaryWorkersBuilding secondaryWorkersBuilding)
		{
			// This mirrors the primary-worker overload, but reads the SecondaryWorkers
			// registration.
			var registrants = secondaryWorkersBuilding.SecondaryWorkers.Registrants;
			foreach (var registrant in registrants)
			{
				UnregisterWorker(registrant);
			}
			registrants.ForEach(RegisterAtBuildingHavingCapacityLeft);
		}

		private void RegisterWorker(IWorkersBuilding building, Agent agent)
		{
			agent.AssignToBuilding(building, AgentBuildingAssignmentType.Normal);
		}

		private void UnregisterWorker(Agent agent)
		{
			agent.UnassignFromBuilding();
		}
		
		#endregion

		#region Sleeper Registration

		private void UnregisterAllSleepers(IBedsBuilding bedsBuilding)
		{
			var registration = bedsBuilding.Beds;
			var registrants = registration.Registrants.ToList(); // duplicate to avoid concurrent modification
			foreach (var registrant in registrants)
			{
				// The behaviour is reset before the bed is released, so the agent does not
				// continue sleeping in a bed it no longer holds.
				registrant.CurrentBehaviour = BehaviourTree.BehaviourType.None;
				registration.Unregister(registrant);
			}
		}

		private void UnregisterFromAllTents(Agent agent)
		{
			var tents = _buildingService.GetBuildingsOfType<Tent>();
			foreach (var tent in tents)
			{
				// Only the first tent found holding the agent is cleared.
				if (tent.Beds.IsRegistered(agent))
				{
					tent.Beds.Unregister(agent);
					break;
				}
			}
		}

		#endregion

		/// <summary>
		/// Every callback checks this, so registrations are not rewritten while a save game is
		/// being restored.
		/// </summary>
		private bool SaveGameIsRestoring => _saveGamePersistenceStatusService.Status == SaveGamePersistenceStatus.Restoring;
	}
}

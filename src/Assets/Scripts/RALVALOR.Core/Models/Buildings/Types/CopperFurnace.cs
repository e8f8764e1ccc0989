/*
 * Turns wood and copper ore into copper while it is active and has at least one worker. A
 * production cycle has two phases kept in CurrentProductionTime: while it is 0, each tick tries to
 * take one cycle's inputs from the two input storages, and once both are available it starts
 * counting. It then counts ticks until a threshold scaled by task and global modifiers is reached,
 * and adds the output to LocalStorage. Initialize must run before Tick, because it supplies the
 * balancing and modifiers that Tick reads. The helpers also count wood and ore carried in workers'
 * bags, so supply requests do not overshoot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Balancings.Buildings;
using RALVALOR.Core.Balancings.Buildings.CopperFurnace;
using RALVALOR.Core.BehaviourTree;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings.Assignments;
using RALVALOR.Core.Models.Buildings.Registrations;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Time;
using RALVALOR.Core.Util;
using UnityEngine;

namespace RALVALOR.Core.Models.Buildings.Types
{
	public class CopperFurnace : Building, IWorkersBuilding, IProductionInBuilding
	{
		private CopperFurnaceBalancing _balancing;
		private CopperFurnaceModifiers _modifiers;

		public IResourceStorage CopperOreStorage { get; } = new SingleTypeResourceStorage(ResourceType.CopperOre);
		public IResourceStorage WoodStorage { get; } = new SingleTypeResourceStorage(ResourceType.Wood);
		public IResourceStorage LocalStorage { get; } = new SingleTypeResourceStorage(ResourceType.Copper);


		public CopperFurnace()
		{
			Workers = new Registration<Agent>(RegistrationType.Workers, true);
		}

		public override BuildingType Type => BuildingType.CopperFurnace;

		public BehaviourType Behaviour => BehaviourType.CopperFurnace;


		public IRegistration<Agent> Workers { get; }

		/// <summary>
		/// Public setter, private getter: values come in from outside, for example when restoring
		/// state.
		/// </summary>
		public int CurrentProductionTime { private get; set; }

		/// <summary>
		/// 0 means idle; any value of 1 or more is the tick count of a running cycle.
		/// </summary>
		private bool ProductionHasStarted => CurrentProductionTime >= 1;

		private void StartProduction() => CurrentProductionTime = 1;
		private void FinishProduction() => CurrentProductionTime = 0;

		public AllBuildingsModifiers AllBuildingsModifiers { private get; set; }

		public override void Tick(Tick tick)
		{
			base.Tick(tick);

			if (!Active || Workers.Count == 0)
			{
				return;
			}

			if (ProductionHasStarted)
			{
				CurrentProductionTime += 1;

				// Example: ProductionTime 10 and both multipliers 1 give a limit of 10; the
				// counter is set to 1 at start and reaches 10 nine ticks later, when output is
				// attempted.
				if (CurrentProductionTime <
				    _balancing.ProductionTime * _modifiers.Task.ProductionTimeMultiplier * AllBuildingsModifiers.ProductionTimeMultiplier)
				{
					return;
				}

				// The outcome multipliers are combined additively around 1, so 1.2 and 1.1 give
				// 1.3, and both at 1 give 1.
				var quantity = _balancing.ProducedCopperPerProductionCycle *
				               (_modifiers.Task.ProductionOutcomeMultiplier + AllBuildingsModifiers.ProductionOutcomeMultiplier - 1);

				// If the copper does not fit, the cycle stays open and the counter keeps rising,
				// so every later tick retries the output.
				if (!LocalStorage.CanAdd(ResourceType.Copper, quantity))
				{
					return;
				}

				LocalStorage.Add(ResourceType.Copper, quantity);

				FinishProduction();
			}
			else
			{
				var requiredCopperOre = _balancing.RequiredCopperOrePerProductionCycle;
				// Only the wood requirement is scaled by a furnace modifier; the ore requirement
				// comes straight from balancing.
				var requiredWood = _balancing.RequiredWoodPerProductionCycle * _modifiers.RequiredWoodPerProductionCycleMultiplier;

				// Both inputs are checked before either is removed, so a cycle never consumes one
				// input without the other.
				if (WoodStorage.Has(ResourceType.Wood, requiredWood) && CopperOreStorage.Has(ResourceType.CopperOre, requiredCopperOre))
				{
					WoodStorage.Remove(ResourceType.Wood, requiredWood);
					CopperOreStorage.Remove(ResourceType.CopperOre, requiredCopperOre);

					StartProduction();
				}
			}
		}

		public override void Initialize(IBuildingBalancing balancing, BuildingModifiers modifiers,
			AllBuildingsModifiers allBuildingsModifiers, ModificationsContext modificationsContext)
		{
			base.Initialize(balancing, modifiers, allBuildingsModifiers, modificationsContext);

			// These casts throw InvalidCastException if the building is initialized with another
			// building type's balancing or modifiers.
			_balancing = (CopperFurnaceBalancing) balancing;
			_modifiers = (CopperFurnaceModifiers) modifiers;

			// Capacities are given as lambdas, so each read uses the balancing value of that
			// moment.
			CopperOreStorage.SetCapacity(() => _balancing.CopperOreStorageCapacity);
			WoodStorage.SetCapacity(() => _balancing.WoodStorageCapacity);
		}

		/// <summary>
		/// True when there is no ore at all, including ore carried by workers, or when wood
		/// relative to ore is at least the ratio of the wood capacity to the ore capacity. Example:
		/// 20 wood and 5 ore give 4; capacities of 40 and 20 give 2, so the result is true.
		/// </summary>
		public bool LowCopperOreSupply
		{
			get
			{
				var copperOre = CopperOreInStorageAndWorkersBag;

				if (copperOre == 0)
				{
					return true;
				}

				var fuelProductRatio = WoodInStorageAndWorkersBag / copperOre;
				var fuelStorageRatio = WoodStorage.Capacity / CopperOreStorage.Capacity;

				return fuelProductRatio >= fuelStorageRatio;
			}
		}

		public CopperFurnaceDto ToDto()
		{
			return new CopperFurnaceDto(Id, Center.ToDto(), QuadrantId, Active, PlacedAtTick, Workers.Ids, CurrentProductionTime,
				CopperOreStorage.Amount(ResourceType.CopperOre), WoodStorage.Amount(ResourceType.Wood), LocalStorage.Amount(ResourceType.Copper));
		}

		/// <summary>
		/// Room left in a storage, in resource units: capacity minus the held amount times per-unit
		/// capacity, divided by per-unit capacity. Example: capacity 100, 10 held, 2 per unit gives
		/// (100 − 20) / 2 = 40. Amounts carried by workers count as already held.
		/// </summary>
		public float GetMaxPossibleAmountNeeded(ResourceType resourceType)
		{
			switch (resourceType)
			{
				case ResourceType.Wood:
					return (WoodStorage.Capacity - WoodInStorageAndWorkersBag * ResourceType.Wood.GetRequiredCapacity()) /
					       ResourceType.Wood.GetRequiredCapacity();
				case ResourceType.CopperOre:
					return (CopperOreStorage.Capacity - CopperOreInStorageAndWorkersBag * ResourceType.CopperOre.GetRequiredCapacity()) /
					       ResourceType.CopperOre.GetRequiredCapacity();
				default:
					throw new ArgumentException($"{resourceType} is not used in {Type}");
			}
		}

		private float WoodInStorageAndWorkersBag => SumOfStorageAndWorkersBag(WoodStorage, ResourceType.Wood);

		private float CopperOreInStorageAndWorkersBag => SumOfStorageAndWorkersBag(CopperOreStorage, ResourceType.CopperOre);

		/// <summary>
		/// Adds the amount in the storage to the amount in every registered worker's bag.
		/// </summary>
		private float SumOfStorageAndWorkersBag(IResourceStorage resourceStorage, ResourceType resourceType)
		{
			var result = resourceStorage.Amount(resourceType);

			Workers.Registrants.ForEach(worker => { result += worker.Bag.Amount(resourceType); });

			return result;
		}
	}

	[Serializable]
	public class CopperFurnaceDto : BuildingDto
	{
		[SerializeField] private List<int> workers;
		[SerializeField] private int currentProductionTime;
		[SerializeField] private float copperOre;
		[SerializeField] private float wood;
		[SerializeField] private float copper;

		public CopperFurnaceDto()
		{
		}

		public CopperFurnaceDto(int id,
			int[] center,
			QuadrantId quadrantId,
			bool active,
			int placedAtTick,
			IEnumerable<int> workers,
			int currentProductionTime,
			float copperOre,
			float wood,
			float copper) : base(id, center, quadrantId, active, placedAtTick)
		{
			// Materializes the id sequence into this DTO's own list.
			this.workers = workers.ToList();
			this.currentProductionTime = currentProductionTime;
			this.copperOre = copperOre;
			this.wood = wood;
			this.copper = copper;
		}

		public List<int> Workers => workers;
		public int CurrentProductionTime => currentProductionTime;
		public float CopperOre => copperOre;
		public float Wood => wood;
		public float Copper => copper;
	}
}

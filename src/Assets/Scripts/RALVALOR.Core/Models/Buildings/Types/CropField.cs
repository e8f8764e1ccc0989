/*
 * Field building that holds a Crops collection and hands its growth over to it. Ticking advances
 * only the crops, and Initialize gives the crops their growth balancing and modifiers before the
 * base building initializes. The saved state adds the crop count, the ticks since the last growth
 * and the ids of the harvesters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Balancings.Buildings;
using RALVALOR.Core.Balancings.Buildings.CropField;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.Tiles.GrowingResources.Crops;
using RALVALOR.Core.Time;
using UnityEngine;

namespace RALVALOR.Core.Models.Buildings.Types
{
	public class CropField : Building, IDestroyableBuilding
	{
		public Crops Crops { get; }

		public CropField()
		{
			// Starts with zero crops and no harvesters.
			Crops = new Crops(0, Enumerable.Empty<int>());
		}

		/// <summary>
		/// Only the crops are advanced; the base building's Tick is not called here.
		/// </summary>
		public override void Tick(Tick tick)
		{
			Crops.Tick(tick);
		}

		public override void Initialize(IBuildingBalancing balancing, BuildingModifiers modifiers, AllBuildingsModifiers allBuildingsModifiers, ModificationsContext modificationsContext)
		{
			// The casts throw InvalidCastException if balancing or modifiers belong to another
			// building type.
			Crops.Initialize(((CropFieldBalancing) balancing).Growth, ((CropFieldModifiers) modifiers).Growth);
			base.Initialize(balancing, modifiers, allBuildingsModifiers, modificationsContext);
		}

		public override BuildingType Type => BuildingType.CropField;

		public CropFieldDto ToDto()
		{
			return new CropFieldDto(Id, Center.ToDto(), QuadrantId, Active, PlacedAtTick, Crops.Count, Crops.TicksSinceLastGrowth, Crops.Harvesters);
		}
	}

	[Serializable]
	public class CropFieldDto : BuildingDto
	{
		[SerializeField] private int numberOfCrops;
		[SerializeField] private int ticksSinceLastGrowth;
		[SerializeField] private List<int> harvesters;

		public CropFieldDto(int id,
			int[] center,
			QuadrantId quadrantId,
			bool active,
			int placedAtTick,
			int numberOfCrops,
			int ticksSinceLastGrowth,
			List<int> harvesters) : base(id, center, quadrantId, active, placedAtTick)
		{
			this.numberOfCrops = numberOfCrops;
			this.ticksSinceLastGrowth = ticksSinceLastGrowth;
			// The harvester list is stored as passed in, not copied as the worker lists are in the
			// other DTOs.
			this.harvesters = harvesters;
		}

		public CropFieldDto()
		{
		}

		public int NumberOfCrops => numberOfCrops;

		public int TicksSinceLastGrowth => ticksSinceLastGrowth;

		public List<int> Harvesters => harvesters;

	}
}

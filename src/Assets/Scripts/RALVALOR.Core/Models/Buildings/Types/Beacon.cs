/*
 * Building that owns a light emitter: the light ticks after the base building and is disposed
 * after it, and its radius is saved alongside the common building fields. Light is used without a
 * null check in Tick, Destroy and ToDto, so it must be assigned before any of them runs.
 */
using System;
using RALVALOR.Core.Balancings.Buildings;
using RALVALOR.Core.Models.Light;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Time;
using UnityEngine;

namespace RALVALOR.Core.Models.Buildings.Types
{
	public class Beacon : Building, IHasLightEmitting
	{
		public override BuildingType Type => BuildingType.Beacon;

		public ILightEmitting Light { get; set; }

		public override void Tick(Tick tick)
		{
			base.Tick(tick);

			Light.Tick(tick);
		}

		public override void Destroy()
		{
			base.Destroy();

			Light.Dispose();
		}

		public BeaconDto ToDto()
		{
			return new BeaconDto(Id, Center.ToDto(), QuadrantId, Active, PlacedAtTick, Light.Radius);
		}
	}

	[Serializable]
	public class BeaconDto : BuildingDto
	{
		/// <summary>
		/// Only the light radius is kept beyond the base fields.
		/// </summary>
		[SerializeField] private int lightRadius;


		public BeaconDto(int id,
			int[] center,
			QuadrantId quadrantId,
			bool active,
			int placedAtTick,
			int lightRadius) : base(id, center, quadrantId, active, placedAtTick)
		{
			this.lightRadius = lightRadius;
		}

		public BeaconDto()
		{
		}

		public int LightRadius => lightRadius;
	}
}

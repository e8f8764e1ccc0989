/*
 * Defines the shared base for every building model and a helper that turns a building category
 * into its localized-name key. A building is created elsewhere, then Initialize must run once with
 * its balancing, modifiers and modification context before capacities, light or area are used.
 * Initialize checks which capability interfaces the concrete subclass implements and configures
 * each one from the balancing values plus modifier offsets. After setup, Place, Focus and Destroy
 * raise their events, and the tile footprint is recomputed from Center and the building type on
 * every read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Balancings.Buildings;
using RALVALOR.Core.Balancings.Buildings.Lightings;
using RALVALOR.Core.Environments;
using RALVALOR.Core.Localization;
using RALVALOR.Core.Models.Area;
using RALVALOR.Core.Models.Buildings.Assignments;
using RALVALOR.Core.Models.Buildings.Types;
using RALVALOR.Core.Models.Light;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.ResourceClusters;
using RALVALOR.Core.Models.Tiles;
using RALVALOR.Core.Models.Tiles.Water;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Persistence;
using RALVALOR.Core.Time;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.Logging;
using UnityEngine;
using Logger = RALVALOR.Core.Util.Logging.Logger;

namespace RALVALOR.Core.Models.Buildings
{
	public abstract class Building : IBuilding
	{
		/// <summary>
		/// Stored by Initialize; every capacity below reads it, so members that use it are only
		/// usable after Initialize.
		/// </summary>
		private IBuildingBalancing _balancing;
		private BuildingModifiers _modifiers;
		private AllBuildingsModifiers _allBuildingsModifiers;

		public abstract BuildingType Type { get; }

		private static readonly Logger Logger =
			LoggerFactory.GetLogger(typeof(Building));

		public event DestroyedHandler OnDestroyed;
		public event PlacedHandler OnPlaced;
		public event FocusedHandler OnFocused;

		public QuadrantId QuadrantId { get; set; }
		public int PlacedAtTick { get; set; }

		public IWater Water { get; set; }

		public virtual BuildingModifiers Modifiers => _modifiers;

		public virtual void Initialize(IBuildingBalancing balancing, BuildingModifiers modifiers, AllBuildingsModifiers allBuildingsModifiers,
			ModificationsContext modificationsContext)
		{
			_balancing = balancing;
			_modifiers = modifiers;
			_allBuildingsModifiers = allBuildingsModifiers;

			// Capacity is passed as a function, so later changes to the multiplier take effect on
			// the next read; for example 10 × 1.25 = 12.5 rounds up to 13.
			if (this is IHasLocalStorage hasLocalStorage)
				hasLocalStorage.LocalStorage.SetCapacity(() =>
					Mathf.CeilToInt(_balancing.LocalStorageCapacity * _modifiers.LocalStorageCapacityMultiplier));

			if (this is IHasLightEmitting hasLightEmitting)
			{
				// These casts throw if a light-emitting building's balancing or modifiers lack the
				// matching light interfaces. Light itself must already be assigned before
				// Initialize, as the factory does.
				var balancingHasLightEmitting = (IHasLightEmittingBalancing) balancing;
				var modifiersHasLightEmitting = (IHasLightEmittingModifiers) modifiers;
				hasLightEmitting.Light.Initialize(balancingHasLightEmitting.LightEmitting, modifiersHasLightEmitting.LightEmitting,
					allBuildingsModifiers.LightEmitting, modificationsContext);
			}

			if (this is IHasBuildingArea hasBuildingArea) hasBuildingArea.Area.Initialize(_balancing, _modifiers);

			// Workers and beds share the same cap, e.g. balancing 3 plus offset 1 gives 4 slots.
			if (this is IWorkersBuilding workersBuilding) workersBuilding.Workers.Capacity = NumberOfAssignableAgents;

			if (this is ISecondaryWorkersBuilding secondaryWorkersBuilding)
				secondaryWorkersBuilding.SecondaryWorkers.Capacity = _balancing.NumberOfSecondaryAssignableAgents + _modifiers.NumberOfSecondaryAssignableOffset;

			if (this is IBedsBuilding bedsBuilding) bedsBuilding.Beds.Capacity = NumberOfAssignableAgents;

			ModificationsContext = modificationsContext;
		}

		public int NumberOfAssignableAgents => _balancing.NumberOfAssignableAgents + _modifiers.NumberOfAssignableAgentsOffset;

		/// <summary>
		/// Grows the footprint by the balancing explore radius, so it is empty while Center is
		/// null.
		/// </summary>
		public IEnumerable<Position> ExploredPositions =>
			Positions.WithinDistance(
				_balancing.ExploreRadius
			);

		public virtual void Destroy()
		{
			Logger.LogInfo($"Destroyed {this}");

			OnDestroyed?.Invoke();
		}

		public void Focus() 
		{
			OnFocused?.Invoke();
		}

		/// <summary>
		/// Runs the subclass hook before outside subscribers, so they see its effects when OnPlaced
		/// fires.
		/// </summary>
		public void Place()
		{
			OnBuildingPlaced();
			OnPlaced?.Invoke();
		}

		protected virtual void OnBuildingPlaced() { }

		public ITaggable Tags { get; } = new Taggable();
		public IActivatable Activatable { get; } = new Activatable();

		public Position Center { get; set; }

		public IEnumerable<Position> Positions
		{
			get
			{
				// An unplaced building has no footprint, and Contains then returns false for every
				// position.
				if (Center == null)
					yield break;

				// The center always comes first, followed by the extra tiles the building type
				// adds around it.
				yield return Center;

				foreach (Position additionalPosition in Type.AdditionalPositions(Center))
					yield return additionalPosition;
			}
		}

		/// <summary>
		/// Enumerates the footprint again on each call; no positions are cached.
		/// </summary>
		public bool Contains(Position position) => Positions.Contains(position);

		public virtual void Tick(Tick tick) { }

		public bool Active
		{
			get => Activatable.Active;
			set => Activatable.Active = value;
		}

		public virtual IObservable<bool> IsActuallyActive => Activatable.OnChangedAsObservable();

		public int Id { get; set; }

		public ModificationsContext ModificationsContext { get; private set; }

		/// <summary>
		/// Uses reflection across all loaded assemblies to build one fresh instance of each
		/// concrete IBuilding class outside namespaces containing "Tests". Each class needs a
		/// parameterless constructor, or Activator throws. The returned instances are not
		/// initialized, and because the query is lazy, every enumeration creates new objects.
		/// </summary>
		public static IEnumerable<IBuilding> Instances() => AppDomain.CurrentDomain.GetAssemblies()
			.SelectMany(assembly => assembly.GetTypes())
			.Where(type => type.IsClass && !type.IsInterface && !type.IsAbstract)
			.Where(type => typeof(IBuilding).IsAssignableFrom(type))
			.Where(type => type.Namespace != null && !type.Namespace.Contains("Tests"))
			.Select(Activator.CreateInstance)
			.Select(instance => instance as IBuilding);

		public override string ToString() => $"{Type.ToString()}({Center})";
	}

	public static class BuildingCategoryExtensions
	{
		/// <summary>
		/// Builds a key in the Buildings table of the form "categories.&lt;category&gt;.name",
		/// using the enum value's name.
		/// </summary>
		public static LocaKey ToNameLocaKey(this BuildingCategory category) =>
			new LocaKey(TableReferenceId.Buildings, $"categories.{category}.name");
	}
}

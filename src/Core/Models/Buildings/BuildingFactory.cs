/*
 * Creates building models and wires each one into the game services it needs before handing it
 * back. Both entry points lead to CreateBuilding, which makes the instance, gives it an id and its
 * placement round, and then checks capability interfaces one after another to attach rituals,
 * resource accounts, light, journeys, trade routes, resource counting and medicine splitting. A
 * supplied id marks a building being restored, so existing journeys and trade routes are looked up
 * instead of created. Initialize runs last, because it relies on state set up earlier, such as the
 * light emitter.
 */
using System;
using System.Linq;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models.Buildings.Assignments;
using RALVALOR.Core.Models.Buildings.Types;
using RALVALOR.Core.Models.EclipseRituals;
using RALVALOR.Core.Models.GlobalShouldKillLocustHivesControl;
using RALVALOR.Core.Models.Journeys;
using RALVALOR.Core.Models.Light;
using RALVALOR.Core.Models.Medicine;
using RALVALOR.Core.Models.Medicine.Collection;
using RALVALOR.Core.Models.Medicine.Distribution;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.ResourceClusters;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Models.Rituals;
using RALVALOR.Core.Models.TradeRoutes;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Models.Tiles;
using RALVALOR.Core.Time;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.UniRx;
using RALVALOR.Core.Util.Zenject;
using UniRx;
using Zenject;

namespace RALVALOR.Core.Models.Buildings
{
	public class BuildingFactory : IBuildingFactory
	{
		[Inject]
		public BuildingFactory(
			ILazyInject<IJourneyService> journeyService,
			Balancing balancing,
			Modifiers modifiers,
			IResourceAccountService resourceAccountService,
			ILazyInject<IRitualService> ritualService,
			ILazyInject<IEclipseRitualService> eclipseRitualService,
			ILazyInject<IMedicineDistributionService> medicineDistributionService,
			ILazyInject<IMedicineCollectionService> medicineCollectionService,
			IBuildingRepository buildingRepository,
			ILazyInject<ITradeRouteService> tradeRouteService,
			ITickService tickService,
			ITileService tileService,
			IResourceClusterService resourceClusterService,
			ILazyInject<IGlobalShouldKillLocustHivesControlService> globalShouldKillLocustHivesControlService,
			ILazyInject<IBuildingService> buildingService
		)
		{
			_journeyService = journeyService;
			_balancing = balancing;
			_modifiers = modifiers;
			_resourceAccountService = resourceAccountService;
			_ritualService = ritualService;
			_eclipseRitualService = eclipseRitualService;
			_medicineDistributionService = medicineDistributionService;
			_medicineCollectionService = medicineCollectionService;
			_buildingRepository = buildingRepository;
			_tradeRouteService = tradeRouteService;
			_tickService = tickService;
			_tileService = tileService;
			_resourceClusterService = resourceClusterService;
			_globalShouldKillLocustHivesControlService = globalShouldKillLocustHivesControlService;
			_buildingService = buildingService;
		}

		/// <summary>
		/// Maps each supported enum value to its concrete class. The result has no Center, and any
		/// unmapped type throws ArgumentOutOfRangeException.
		/// </summary>
		public IBuilding Create(BuildingType type, QuadrantId quadrantId)
		{
			IBuilding building = type switch
			{
				BuildingType.Beacon => Create<Beacon>(quadrantId),
				BuildingType.CropFarm => Create<CropFarm>(quadrantId),
				BuildingType.CropField => Create<CropField>(quadrantId),
				BuildingType.Excavation => Create<Excavation>(quadrantId),
				BuildingType.ExplorerPlatform => Create<ExplorerPlatform>(quadrantId),
				BuildingType.Granary => Create<Granary>(quadrantId),
				BuildingType.GreenMedicineFarm => Create<GreenMedicineFarm>(quadrantId),
				BuildingType.HuntersHall => Create<HuntersHall>(quadrantId),
				BuildingType.ShepherdsGateway => Create<ShepherdsGateway>(quadrantId),
				BuildingType.LumberCamp => Create<LumberCamp>(quadrantId),
				BuildingType.RedMedicineFarm => Create<RedMedicineFarm>(quadrantId),
				BuildingType.SpiritLodge => Create<SpiritLodge>(quadrantId),
				BuildingType.Stockpile => Create<Stockpile>(quadrantId),
				BuildingType.StonePit => Create<StonePit>(quadrantId),
				BuildingType.Tent => Create<Tent>(quadrantId),
				BuildingType.TheFire => Create<TheFire>(quadrantId),
				BuildingType.Tinkery => Create<Tinkery>(quadrantId),
				BuildingType.TradePost => Create<TradePost>(quadrantId),
				BuildingType.YellowMedicineFarm => Create<YellowMedicineFarm>(quadrantId),
				BuildingType.OutpostFire => Create<OutpostFire>(quadrantId),
				BuildingType.CopperOreMine => Create<CopperOreMine>(quadrantId),
				BuildingType.CopperFurnace => Create<CopperFurnace>(quadrantId),
				BuildingType.FloodBarrier => Create<FloodBarrier>(quadrantId),
				_ => throw new ArgumentOutOfRangeException(nameof(type), type, null),
			};

			return building;
		}

		/// <summary>
		/// Passing an id restores a saved building; leaving it null makes a new one with a fresh
		/// id.
		/// </summary>
		public TType Create<TType>(Position center, QuadrantId quadrantId = QuadrantId.Center, int? id = default) where TType : IBuilding =>
			CreateBuilding<TType>(quadrantId, center, id);

		private TType Create<TType>(QuadrantId quadrantId) where TType : IBuilding =>
			CreateBuilding<TType>(quadrantId);

		private TType CreateBuilding<TType>(QuadrantId quadrantId, Position center = null, int? id = default)
			where TType : IBuilding
		{
			// Needs a public parameterless constructor on TType.
			var building = Activator.CreateInstance<TType>();
			building.Center = center;
			building.QuadrantId = quadrantId;

			// Post-increment gives the building the current counter value and then advances it,
			// e.g. NextId 7 yields id 7 and leaves 8. A supplied id leaves the counter unchanged.
			building.Id = id ?? _buildingRepository.NextId++;
			// Records the current tick round as the placement round, even when an existing
			// building is being restored.
			building.PlacedAtTick = _tickService.Tick.Round;

			if (building is IRitualBuilding ritualBuilding)
			{
				ritualBuilding.Ritual = _ritualService.Value.Get(quadrantId);

				ritualBuilding.MedicineDistributions = _medicineDistributionService.Value.GetDistributions(building.QuadrantId);
				ritualBuilding.MedicineCollection = _medicineCollectionService.Value.GetCollection(building.QuadrantId);

				// Each of the three medicine types is dropped from the quadrant's collection when
				// its distribution is disabled.
				DisabledCollectionIfDistributionDisabled(ritualBuilding, MedicineType.Red);
				DisabledCollectionIfDistributionDisabled(ritualBuilding, MedicineType.Yellow);
				DisabledCollectionIfDistributionDisabled(ritualBuilding, MedicineType.Green);
			}

			if (building is IEclipseRitualBuilding eclipseRitualBuilding)
			{
				eclipseRitualBuilding.EclipseRitual = _eclipseRitualService.Value.EclipseRitual;
			}

			if (building is IHasAccount hasAccount)
			{
				hasAccount.Account = _resourceAccountService.GetAccount(building.QuadrantId);
			}

			if (building is IHasCenterAccount hasCenterAccount)
			{
				hasCenterAccount.CenterAccount = _resourceAccountService.Center;
			}

			if (building is IHasLightEmitting hasLightEmitting)
			{
				// Light draws on the quadrant's resource account and is tied to this building's
				// activatable state.
				hasLightEmitting.Light = new LightEmitting(
					building.Activatable,
					resourceStorage: _resourceAccountService.GetAccount(building.QuadrantId)
				);
			}

			if (building is IJourneyBuilding journeyBuilding)
			{
				// A restored building takes back its ongoing journey and refills its concluded
				// list; a new building opens a new journey.
				if (id.HasValue)
				{
					journeyBuilding.Journey = _journeyService.Value.FindExisting(journeyBuilding);
					_journeyService.Value.FindAllConcluded(journeyBuilding).ForEach(journeyBuilding.ConcludedJourneys.Add);
				}
				else
				{
					journeyBuilding.Journey = _journeyService.Value.Create(journeyBuilding);
				}
			}

			if (building is IProductionInBuilding productionInBuilding)
			{
				productionInBuilding.AllBuildingsModifiers = _modifiers.Buildings.AllBuildings;
			}

			var tradeRouteBuilding = building as ITradeRouteBuilding;
			if (tradeRouteBuilding != null)
			{
				// The trade route is assigned only once Place fires, not at creation, so it stays
				// unset until the building is placed. The subscription is registered through
				// AddToScene.
				building.OnPlacedAsObservable().Subscribe(_ =>
					tradeRouteBuilding.TradeRoute = id.HasValue
						? _tradeRouteService.Value.FindExisting(tradeRouteBuilding)
						: _tradeRouteService.Value.Create(tradeRouteBuilding)
				).AddToScene();
			}

			if (building is IResourceCountingBuilding resourceBuilding)
			{
				// The tile source is a function, so tiles are read from the building's current
				// positions each time resources are counted, not frozen at creation.
				var resourceCounter = new ResourceCounter(
					resourceCountingBuilding: resourceBuilding,
					() => building.Positions.Select(_tileService.Get),
					_resourceClusterService.GetClustersForPositions
				);
				resourceBuilding.ResourceCounter = resourceCounter;
			}

			if (building is IShouldKillLocustHivesBuilding shouldKillLocusts)
			{
				// Takes a snapshot of the global switch at creation time; later changes to the
				// switch are not applied here.
				shouldKillLocusts.ShouldKillLocustHives =
					_globalShouldKillLocustHivesControlService.Value.Status == GlobalShouldKillLocustHivesControlStatus.On;
			}

			if (building is IHasMedicineAccountBuilding hasMedicineAccountBuilding)
			{
				var buildingService = _buildingService.Value;

				// Looked up again on each call; returns the first spirit lodge in this building's
				// quadrant, or null if there is none.
				SpiritLodge GetSpiritLodge() =>
					buildingService.GetBuildingsOfType<SpiritLodge>()
						.FirstOrDefault(spiritLodge => spiritLodge.QuadrantId == quadrantId);

				var medicineSplitter = new MedicineSplitter(GetSpiritLodge, _resourceAccountService.GetAccount(building.QuadrantId));
				hasMedicineAccountBuilding.MedicineSplitter = medicineSplitter;
			}

			var buildingBalancing = building.Type.GetBalancing(_balancing.Buildings);
			var buildingModifiers = building.Type.GetModifiers(_modifiers.Buildings);
			// Both values are read when needed. Reading the water level requires Water to be
			// assigned first, or it throws a NullReferenceException.
			var modificationsContext = new ModificationsContext(
				() => building.QuadrantId,
				() =>
				{
					return building.Water.WaterLevel;
				}
			);
			// Must run after the light emitter and other capability objects are attached above,
			// because Initialize configures them.
			building.Initialize(buildingBalancing, buildingModifiers, _modifiers.Buildings.AllBuildings, modificationsContext);

			return building;
		}

		/// <summary>
		/// Converts the medicine type to its consumption key to look up the distribution setting.
		/// </summary>
		private static void DisabledCollectionIfDistributionDisabled(IRitualBuilding ritualBuilding, MedicineType medicineType)
		{
			if (!ritualBuilding.MedicineDistributions.GetDistribution(medicineType.ToMedicineConsumption()).Enabled)
			{
				ritualBuilding.MedicineCollection.Remove(medicineType);
			}
		}

		/// <summary>
		/// Services wrapped in ILazyInject are resolved through Value only when a building that
		/// needs them is created.
		/// </summary>
		private readonly ILazyInject<IJourneyService> _journeyService;
		private readonly Balancing _balancing;
		private readonly Modifiers _modifiers;
		private readonly IResourceAccountService _resourceAccountService;
		private readonly ILazyInject<IRitualService> _ritualService;
		private readonly ILazyInject<IEclipseRitualService> _eclipseRitualService;
		private readonly ILazyInject<IMedicineDistributionService> _medicineDistributionService;
		private readonly ILazyInject<IMedicineCollectionService> _medicineCollectionService;
		private readonly IBuildingRepository _buildingRepository;
		private readonly ILazyInject<ITradeRouteService> _tradeRouteService;
		private readonly ITickService _tickService;
		private readonly ITileService _tileService;
		private readonly IResourceClusterService _resourceClusterService;
		private readonly ILazyInject<IGlobalShouldKillLocustHivesControlService> _globalShouldKillLocustHivesControlService;
		private readonly ILazyInject<IBuildingService> _buildingService;
	}
}

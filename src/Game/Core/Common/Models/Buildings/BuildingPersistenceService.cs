/*
 * Saves and restores every placed building through the building repository. Save empties the
 * repository, then turns each building of each listed type into a DTO and stores it in that type's
 * own collection. Load reads every collection and wraps each DTO's rebuild in a deferred action
 * keyed by building id. It then runs those actions in ascending id order, so buildings come back
 * in one id sequence whatever their type. Each action places the building through the building
 * service, copies the common fields, restores the type-specific state, and reattaches agents by id
 * through the agent service.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings.Assignments;
using RALVALOR.Core.Models.Buildings.Types;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Persistence;
using RALVALOR.Core.Util;
using Zenject;

namespace RALVALOR.Core.Models.Buildings
{
    /// <summary>
    /// Bound into the game's persistence flow through IPersistenceService, which makes it callable
    /// alongside the other save and load services.
    /// </summary>
    public class BuildingPersistenceService : IPersistenceService
    {
        /// <summary>
        /// Supplies the live buildings when saving and places them again when loading.
        /// </summary>
        private readonly IBuildingService _service;
        /// <summary>
        /// Holds one DTO collection per building type, for example Beacons and Tents.
        /// </summary>
        private readonly IBuildingRepository _repository;
        /// <summary>
        /// Resolves saved worker and sleeper ids back into agents during Load.
        /// </summary>
        private readonly IAgentService _agentService;

        [Inject]
        public BuildingPersistenceService(IBuildingService service, IBuildingRepository repository,
            IAgentService agentService)
        {
            _service = service;
            _repository = repository;
            _agentService = agentService;
        }

        /// <summary>
        /// The repository is cleared first, so afterwards it holds exactly the buildings that exist
        /// now; without this, a building that no longer exists would still have a stored DTO. Only
        /// the types listed below are written, each converted by its own ToDto.
        /// </summary>
        public void Save()
        {
            _repository.RemoveAll();
            _service.GetBuildingsOfType<Beacon>().Select(b => b.ToDto()).ForEach(_repository.Beacons.Save);
            _service.GetBuildingsOfType<OutpostFire>().Select(of => of.ToDto()).ForEach(_repository.OutpostFires.Save);
            _service.GetBuildingsOfType<CopperFurnace>().Select(m => m.ToDto()).ForEach(
                _repository.CopperFurnaces.Save);
            _service.GetBuildingsOfType<CopperOreMine>().Select(m => m.ToDto()).ForEach(
                _repository.CopperOreMines.Save);
            _service.GetBuildingsOfType<CropFarm>().Select(b => b.ToDto()).ForEach(_repository.CropFarms.Save);
            _service.GetBuildingsOfType<CropField>().Select(b => b.ToDto()).ForEach(_repository.CropFields.Save);
            _service.GetBuildingsOfType<Excavation>().Select(e => e.ToDto()).ForEach(_repository.Excavations.Save);
            _service.GetBuildingsOfType<ExplorerPlatform>().Select(e => e.ToDto()).ForEach(
                _repository.ExplorerPlatforms.Save);
            _service.GetBuildingsOfType<FloodBarrier>().Select(fb => fb.ToDto()).ForEach(
                _repository.FloodBarriers.Save);
            _service.GetBuildingsOfType<Granary>().Select(g => g.ToDto()).ForEach(_repository.Granaries.Save);
            _service.GetBuildingsOfType<GreenMedicineFarm>().Select(g => g.ToDto()).ForEach(
                _repository.GreenMedicineFarms.Save);
            _service.GetBuildingsOfType<HuntersHall>().Select(h => h.ToDto()).ForEach(_repository.HuntersHalls.Save);
            _service.GetBuildingsOfType<SpiritLodge>().Select(s => s.ToDto()).ForEach(_repository.SpiritLodges.Save);
            _service.GetBuildingsOfType<Stockpile>().Select(s => s.ToDto()).ForEach(_repository.Stockpiles.Save);
            _service.GetBuildingsOfType<StonePit>().Select(s => s.ToDto()).ForEach(_repository.StonePits.Save);
            _service.GetBuildingsOfType<LumberCamp>().Select(h => h.ToDto()).ForEach(_repository.LumberCamps.Save);
            _service.GetBuildingsOfType<RedMedicineFarm>().Select(r => r.ToDto()).ForEach(
                _repository.RedMedicineFarms.Save);
            _service.GetBuildingsOfType<ShepherdsGateway>().Select(sg => sg.ToDto()).ForEach(
                _repository.ShepherdsGateways.Save);
            _service.GetBuildingsOfType<Tent>().Select(t => t.ToDto()).ForEach(_repository.Tents.Save);
            _service.GetBuildingsOfType<TheFire>().Select(t => t.ToDto()).ForEach(_repository.TheFires.Save);
            _service.GetBuildingsOfType<Tinkery>().Select(t => t.ToDto()).ForEach(_repository.Tinkeries.Save);
            _service.GetBuildingsOfType<TradePost>().Select(s => s.ToDto()).ForEach(_repository.TradePosts.Save);
            _service.GetBuildingsOfType<YellowMedicineFarm>().Select(y => y.ToDto()).ForEach(
                _repository.YellowMedicineFarms.Save);
        }

        /// <summary>
        /// Building all actions before running any of them lets placement follow a single id order
        /// across every type. For example, a Tent with id 5 and a Beacon with id 2 are placed
        /// Beacon first, even though the Beacons collection is read before the Tents collection.
        /// </summary>
        public void Load()
        {
            // The map goes from building id to the action that rebuilds that building.
            // Dictionary.Add throws if two DTOs, even of different types, share an id.
            Dictionary<int, System.Action> results = new Dictionary<int, System.Action>();
            // The light radius is set only after PlaceBuilding has created the building and
            // applied the common fields.
            _repository.Beacons.FindAll().ForEach(dto => results.Add(dto.Id,
                () => { PlaceBuilding<Beacon>(dto).Light.Radius = dto.LightRadius; }));
            _repository.OutpostFires.FindAll().ForEach(dto => results.Add(dto.Id,
                () => { PlaceBuilding<OutpostFire>(dto).Light.Radius = dto.LightRadius; }));
            // The furnace's three storages are filled from the saved amounts before workers are
            // attached, and its production timer resumes from the saved value.
            _repository.CopperFurnaces.FindAll().ForEach(dto => results.Add(dto.Id,
                () =>
                {
                    CopperFurnace building = PlaceBuilding<CopperFurnace>(dto);
                    building.CurrentProductionTime = dto.CurrentProductionTime;
                    // Initialize takes the storage's resource type together with the saved amount.
                    building.CopperOreStorage.Initialize(ResourceType.CopperOre, dto.CopperOre);
                    building.WoodStorage.Initialize(ResourceType.Wood, dto.Wood);
                    building.LocalStorage.Initialize(ResourceType.Copper, dto.Copper);
                    AssignWorkers(building, dto.Workers);
                }));
            _repository.CopperOreMines.FindAll().ForEach(dto => results.Add(dto.Id,
                () =>
                {
                    CopperOreMine building = PlaceBuilding<CopperOreMine>(dto);
                    building.LocalStorage.Initialize(ResourceType.CopperOre, dto.CopperOre);
                    AssignWorkers(building, dto.Workers);
                }));
            _repository.CropFarms.FindAll().ForEach(dto => results.Add(dto.Id,
                () =>
                {
                    CropFarm building = PlaceBuilding<CropFarm>(dto);
                    building.LocalStorage.Initialize(ResourceType.Food, dto.LocalStorageFood);
                    AssignWorkers(building, dto.Workers);
                }));
            _repository.CropFields.FindAll().ForEach(dto => results.Add(dto.Id,
                () =>
                {
                    CropField building = PlaceBuilding<CropField>(dto);
                    // The crop count and growth timer are restored directly, so growth continues
                    // from the saved tick count.
                    building.Crops.Count = dto.NumberOfCrops;
                    building.Crops.TicksSinceLastGrowth = dto.TicksSinceLastGrowth;
                    // Harvesters are stored as plain ids and go straight into the crop state,
                    // without lookup through the agent service.
                    foreach (int harvester in dto.Harvesters) building.Crops.BeginHarvesting(harvester, 1);
                }));
            _repository.Excavations.FindAll().ForEach(dto => results.Add(dto.Id,
                () =>
                {
                    Excavation building = PlaceBuilding<Excavation>(dto);
                    // The saved progress goes through AddProgress rather than a plain assignment.
                    building.AddProgress(dto.Progress, false);
                    building.MedicineProductionProgress = dto.MedicineProductionProgress;
                    building.CopperProductionProgress = dto.CopperProductionProgress;
                    AssignWorkers(building, dto.Workers);
                }));
            _repository.ExplorerPlatforms.FindAll().ForEach(dto => results.Add(dto.Id,
                () =>
                {
                    // This is the only type here that restores both normal and secondary workers;
                    // each group is tagged with its own assignment type.
                    ExplorerPlatform building = PlaceBuilding<ExplorerPlatform>(dto);
                    AssignWorkers(building, dto.Workers);
                    AssignSecondaryWorkers(building, dto.SecondaryWorkers);
                }));
            // A flood barrier has no state of its own, so only the common fields from
            // PlaceBuilding are restored.
            _repository.FloodBarriers.FindAll().ForEach(dto => results.Add(dto.Id,
                () => PlaceBuilding<FloodBarrier>(dto)));
            _repository.Granaries.FindAll().ForEach(dto => results.Add(dto.Id,
                () =>
                {
                    Granary building = PlaceBuilding<Granary>(dto);
                    AssignWorkers(building, dto.Workers);
                }));
            _repository.GreenMedicineFarms.FindAll().ForEach(dto => results.Add(dto.Id,
                () =>
                {
                    GreenMedicineFarm building = PlaceBuilding<GreenMedicineFarm>(dto);
                    building.LocalStorage.Initialize(ResourceType.GreenMedicine, dto.GreenMedicine);
                    AssignWorkers(building, dto.Workers);
                }));
            _repository.HuntersHalls.FindAll().ForEach(dto => results.Add(dto.Id,
                () =>
                {
                    // The hall has three separate meat and food holders: local food, the meat
                    // store and the butchery, and each is filled from its own DTO field.
                    HuntersHall building = PlaceBuilding<HuntersHall>(dto);
                    building.LocalStorage.Initialize(ResourceType.Food, dto.LocalStorageFood);
                    building.MeatStorage.Initialize(ResourceType.Meat, dto.MeatStorageMeat);
                    building.Butchery.Initialize(ResourceType.Meat, dto.ButcheryMeat);
                    // The hunting setting for locust hives is copied as it was saved.
                    building.ShouldKillLocustHives = dto.ShouldKillLocustHives;
                    AssignWorkers(building, dto.Workers);
                }));
            _repository.LumberCamps.FindAll().ForEach(dto => results.Add(dto.Id,
                () =>
                {
                    // Wood, logs, and the logs at the saw are restored separately, so stock
                    // partway through processing is kept.
                    LumberCamp building = PlaceBuilding<LumberCamp>(dto);
                    building.LocalStorage.Initialize(ResourceType.Wood, dto.LocalStorageWood);
                    building.LogStorage.Initialize(ResourceType.LogOfWood, dto.LogStorageLogOfWood);
                    building.Saw.Initialize(ResourceType.LogOfWood, dto.SawLogOfWood);
                    AssignWorkers(building, dto.Workers);
                }));
            _repository.SpiritLodges.FindAll().ForEach(dto => results.Add(dto.Id,
                () =>
                {
                    SpiritLodge building = PlaceBuilding<SpiritLodge>(dto);
                    AssignWorkers(building, dto.Workers);
                }));
            _repository.Stockpiles.FindAll().ForEach(dto => results.Add(dto.Id,
                () =>
                {
                    Stockpile building = PlaceBuilding<Stockpile>(dto);
                    AssignWorkers(building, dto.Workers);
                }));
            _repository.StonePits.FindAll().ForEach(dto => results.Add(dto.Id,
                () =>
                {
                    StonePit building = PlaceBuilding<StonePit>(dto);
                    building.LocalStorage.Initialize(ResourceType.Stone, dto.LocalStorageStone);
                    AssignWorkers(building, dto.Workers);
                }));
            _repository.RedMedicineFarms.FindAll().ForEach(dto => results.Add(dto.Id,
                () =>
                {
                    RedMedicineFarm building = PlaceBuilding<RedMedicineFarm>(dto);
                    building.LocalStorage.Initialize(ResourceType.RedMedicine, dto.RedMedicine);
                    AssignWorkers(building, dto.Workers);
                }));
            _repository.ShepherdsGateways.FindAll().ForEach(dto => results.Add(dto.Id,
                () =>
                {
                    ShepherdsGateway building = PlaceBuilding<ShepherdsGateway>(dto);
                    // The gateway restores its status, progress and cooldown through its own Load
                    // method instead of through separate property assignments.
                    building.Load(dto.Status, dto.Progress, dto.Cooldown);
                    AssignWorkers(building, dto.Workers);
                }));
            _repository.Tents.FindAll().ForEach(dto => results.Add(dto.Id,
                () =>
                {
                    // Tents restore sleepers instead of workers; these go into the tent's beds.
                    Tent building = PlaceBuilding<Tent>(dto);
                    AssignSleepers(building, dto.Sleepers);
                }));
            _repository.TheFires.FindAll().ForEach(dto => results.Add(dto.Id,
                () => { PlaceBuilding<TheFire>(dto).Light.Radius = dto.LightRadius; }));
            _repository.Tinkeries.FindAll().ForEach(dto => results.Add(dto.Id,
                () =>
                {
                    Tinkery building = PlaceBuilding<Tinkery>(dto);
                    AssignWorkers(building, dto.Workers);
                }));
            _repository.TradePosts.FindAll().ForEach(dto => results.Add(dto.Id,
                () =>
                {
                    TradePost building = PlaceBuilding<TradePost>(dto);
                    AssignWorkers(building, dto.Workers);
                }));
            _repository.YellowMedicineFarms.FindAll().ForEach(dto => results.Add(dto.Id,
                () =>
                {
                    YellowMedicineFarm building = PlaceBuilding<YellowMedicineFarm>(dto);
                    building.LocalStorage.Initialize(ResourceType.YellowMedicine, dto.YellowMedicine);
                    AssignWorkers(building, dto.Workers);
                }));
            // Sorting the keys gives the ascending id order that the deferred actions were
            // collected for.
            foreach (int id in results.Keys.OrderBy(id => id)) results[id].Invoke();
        }

        /// <summary>
        /// This helper holds the part shared by every building type. It places the building at the
        /// saved center, in the saved quadrant, with the saved id, and then copies the active flag
        /// and placement tick. It returns the concrete type, so callers can go on to restore their
        /// own fields.
        /// </summary>
        private T PlaceBuilding<T>(BuildingDto dto) where T : Building
        {
            // Passing dto.Id gives the building service the same id that agents and other saved
            // data may refer to.
            T building = _service.PlaceBuilding<T>(Position.Of(dto.Center), dto.QuadrantId, dto.Id);
            building.Active = dto.Active;
            building.PlacedAtTick = dto.PlacedAtTick;
            return building;
        }

        /// <summary>
        /// Each worker id is resolved with FindById and its Value is read directly. Unlike
        /// AssignSleepers, there is no IsEmpty check, so every saved id is expected to resolve.
        /// Each agent then restores its own link to the building as a Normal assignment.
        /// </summary>
        private void AssignWorkers(IWorkersBuilding workersBuilding, IEnumerable<int> workerIds) =>
            workerIds.Select(id => _agentService.FindById(id).Value).ForEach(worker =>
                worker.RestoreAssignedBuilding(workersBuilding, AgentBuildingAssignmentType.Normal));

        /// <summary>
        /// This works like AssignWorkers, but records the link as a Secondary assignment, so the
        /// agent sits in the building's secondary worker group.
        /// </summary>
        private void AssignSecondaryWorkers(ISecondaryWorkersBuilding secondaryWorkersBuilding,
            IEnumerable<int> workerIds) =>
            workerIds.Select(id => _agentService.FindById(id).Value).ForEach(worker =>
                worker.RestoreAssignedBuilding(secondaryWorkersBuilding, AgentBuildingAssignmentType.Secondary));

        /// <summary>
        /// Sleepers are registered on the building's beds instead of through the agent's
        /// assignment.
        /// </summary>
        private void AssignSleepers(IBedsBuilding bedsBuilding, IEnumerable<int> sleeperIds)
        {
            foreach (Optional<Agent> agent in sleeperIds.Select(id => _agentService.FindById(id)))
            {
                // An id that no longer matches an agent gives an empty Optional and is skipped, so
                // the tent loads with one fewer sleeper.
                if (!agent.IsEmpty) bedsBuilding.Beds.Register(agent.Value);
            }
        }
    }
}

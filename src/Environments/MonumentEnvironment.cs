/*
 * Answers monument questions for agent behaviour: whether the monument is placed and its altar
 * built, which district is active, which resources matter to it, and which district workers carry
 * what. Every member reads the monument through the monument service on each call, so answers
 * follow the current state rather than a snapshot. The active district's resource type decides
 * which center-quadrant storage building counts as its storage, and that lookup feeds the
 * storage-content and standing-on-storage checks.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.BehaviourTree;
using RALVALOR.Core.Models;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Monument;
using RALVALOR.Core.Models.Monument.Altar;
using RALVALOR.Core.Models.Monument.Districts;
using RALVALOR.Core.Models.Monument.Sacrificing;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Util;

#pragma warning disable CS1591
namespace RALVALOR.Core.Environments
{
    public class MonumentEnvironment : IMonumentEnvironment
    {
        private readonly IBuildingService _buildingService;
        private readonly IMonumentService _monumentService;

        public MonumentEnvironment(IBuildingService buildingService, IMonumentService monumentService)
        {
            _buildingService = buildingService;
            _monumentService = monumentService;
        }

        public IMonumentAltar Altar => _monumentService.Monument.Value.Altar;

        /// <summary>
        /// IsMonumentPlaced is tested first so the altar is only read when a monument is present.
        /// </summary>
        public bool IsAltarBuilt => IsMonumentPlaced && _monumentService.Monument.Value.Altar.IsBuilt;

        public bool IsMonumentPlaced => _monumentService.Monument.IsPresent;

        public Optional<IMonumentDistrict> ActiveDistrict =>
            _monumentService.Monument.Value.ActiveMonumentDistrict;

        public bool IsActiveDistrict(MonumentDistrictType districtType) =>
            ActiveDistrict.IsPresent && ActiveDistrict.Value.DistrictType == districtType;

        /// <summary>
        /// A district counts as full once it can take no more deliveries, meaning
        /// MaxAvailableResourcesToDeliver is 0 or below; with no active district this reports
        /// false.
        /// </summary>
        public bool IsActiveDistrictFull =>
            ActiveDistrict.IsPresent && ActiveDistrict.Value.MaxAvailableResourcesToDeliver <= 0;

        public IHasAccount ResourceStorageForActiveDistrictResource =>
            GetAccountBuildingForActiveMonumentResource();

        /// <summary>
        /// Lists every resource type the agent carries other than the active district's resource;
        /// with no active district nothing counts as irrelevant and the result is empty.
        /// </summary>
        public IEnumerable<ResourceType> GetIrrelevantResources(Context<Agent> context)
        {
            if (ActiveDistrict.IsEmpty)
            {
                return Enumerable.Empty<ResourceType>();
            }

            // The query is lazy, so ActiveDistrict and the agent's bag are read when the result is
            // enumerated, not when it is returned.
            return Enums.GetValues<ResourceType>()
                .Where(resourceType => resourceType != ActiveDistrict.Value.ResourceType)
                .Where(resourceType => context.Subject.Bag.HasAny(resourceType));
        }

        /// <summary>
        /// Comparing with true treats a missing storage building (null) the same as a storage
        /// holding none of the resource.
        /// </summary>
        public bool StorageHasResourcesForActiveDistrict =>
            ActiveDistrict.IsPresent &&
            GetAccountBuildingForActiveMonumentResource()?.Account.HasAny(ActiveDistrict.Value.ResourceType) == true;

        public IMonumentSacrifice Sacrifice => _monumentService.Monument.Value.Sacrifice;

        public IMonument Monument => _monumentService.Monument.Value;

        /// <summary>
        /// IsAltarBuilt also requires a placed monument, so this and the next lookup answer false
        /// or null before the monument exists.
        /// </summary>
        public bool AnyDistrictWorkerHasResource(ResourceType resourceType, MonumentDistrictType districtType)
        {
            if (!IsAltarBuilt)
            {
                return false;
            }

            return Monument.Districts.Get(districtType).AgentRegistration.Workers.Any(agent =>
                agent.Bag.HasAny(resourceType));
        }

        public Agent GetFirstWorkerWithResourceFromDistrict(ResourceType resourceType,
            MonumentDistrictType districtType)
        {
            if (!IsAltarBuilt)
            {
                return null;
            }

            return Monument.Districts.Get(districtType)
                .AgentRegistration.Workers.FirstOrDefault(agent => agent.Bag.HasAny(resourceType));
        }

        /// <summary>
        /// Returns false with a null district when the worker is registered in no district.
        /// </summary>
        public bool TryGetRegisteredWorkerDistrict(Agent worker, out IMonumentDistrict district)
        {
            var result = GetRegisteredWorkerDistrict(worker);
            if (result == null)
            {
                district = null;
                return false;
            }

            district = result;
            return true;
        }

        /// <summary>
        /// Walks district types in enum order and returns the first district that lists the worker
        /// as registered, or null when none does.
        /// </summary>
        public IMonumentDistrict GetRegisteredWorkerDistrict(Agent worker)
        {
            return Enums.GetValues<MonumentDistrictType>().Select(districtType => Monument.Districts.Get(districtType))
                .Where(district => district.AgentRegistration.IsRegisteredAsWorker(worker))
                .FirstOrDefault();
        }

        public bool HasAnyRegisteredWorkers(MonumentDistrictType districtType) =>
            Monument.Districts.Get(districtType).AgentRegistration.Workers.Count > 0;

        /// <summary>
        /// True only when a storage exists and one of its positions equals the agent's current
        /// position; a multi-tile building matches on any of its tiles.
        /// </summary>
        public bool IsOnStorageForActiveMonumentResource(Context<Agent> context)
        {
            var storage = GetAccountBuildingForActiveMonumentResource();
            return storage != null && storage.Positions.Any(position => Equals(position, context.Subject.CurrentPosition));
        }

        /// <summary>
        /// Food districts use the first food-account building in the center quadrant; every other
        /// case, including no active district, uses the first material-account building there.
        /// Returns null when no such building exists.
        /// </summary>
        private IHasAccount GetAccountBuildingForActiveMonumentResource()
        {
            if (ActiveDistrict.IsPresent && ActiveDistrict.Value.ResourceType == ResourceType.Food)
            {
                return _buildingService.GetBuildingsOfType<IHasFoodAccountBuilding>().FirstOrDefault(
                    foodAccountBuilding => foodAccountBuilding.QuadrantId == QuadrantId.Center);
            }

            return _buildingService.GetBuildingsOfType<IHasMaterialAccountBuilding>().FirstOrDefault(
                resourceStorageBuilding => resourceStorageBuilding.QuadrantId == QuadrantId.Center);
        }
    }
}

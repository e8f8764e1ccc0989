/*
 * Answers an agent's questions about the monument: whether the altar is built and the monument
 * placed, which district is active and whether it is full, where its resources are stored, the
 * sacrifice, and which workers are registered to which district.
 */
using System.Collections.Generic;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Monument;
using RALVALOR.Core.Models.Monument.Altar;
using RALVALOR.Core.Models.Monument.Districts;
using RALVALOR.Core.Models.Monument.Sacrificing;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Models.Tiles;
using RALVALOR.Core.Util;

namespace RALVALOR.Core.Environments
{
    public interface IMonumentEnvironment
    {
        //ALTAR
        IMonumentAltar Altar { get; }
        bool IsAltarBuilt { get; }
        bool IsMonumentPlaced { get; }
        bool IsOnStorageForActiveMonumentResource(BehaviourTree.Context<Agent> context);
        
        //DISTRICT
        Optional<IMonumentDistrict> ActiveDistrict { get; }
        bool IsActiveDistrict(MonumentDistrictType districtType);
        bool IsActiveDistrictFull { get; }
        IHasAccount ResourceStorageForActiveDistrictResource { get; }
        /// <summary>
        /// This takes the agent's Context, as IsOnStorageForActiveMonumentResource does, so the
        /// answer can differ from one agent to another.
        /// </summary>
        IEnumerable<ResourceType> GetIrrelevantResources(BehaviourTree.Context<Agent> context);
        bool StorageHasResourcesForActiveDistrict { get; }
        
        //SACRIFICE
        IMonumentSacrifice Sacrifice { get; }
        
        //MONUMENT
        IMonument Monument { get; }
        
        /// <summary>
        /// This and the next method search the workers registered to one district for a given
        /// resource; this one answers yes or no, and the next returns the first match.
        /// </summary>
        bool AnyDistrictWorkerHasResource(ResourceType resourceType, MonumentDistrictType districtType);
        Agent GetFirstWorkerWithResourceFromDistrict(ResourceType resourceType, MonumentDistrictType districtType);
        /// <summary>
        /// Follows the Try pattern: the bool tells whether the worker is registered, and district
        /// is meaningful only when it is true; the Get form below gives no such signal.
        /// </summary>
        bool TryGetRegisteredWorkerDistrict(Agent worker, out IMonumentDistrict district);
        IMonumentDistrict GetRegisteredWorkerDistrict(Agent worker);
        bool HasAnyRegisteredWorkers(MonumentDistrictType districtType);
    }
}

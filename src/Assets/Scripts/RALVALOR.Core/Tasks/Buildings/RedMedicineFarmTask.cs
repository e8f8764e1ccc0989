/*
 * Binds the shared medicine-farm logic to the red medicine farm, which turns harvested poppies
 * into red medicine. Both members pass the same building, crop and collection types, the same
 * poppy and red medicine resource types and the same poppy selector to MedicineFarmTask, so the
 * precondition and the tree agree.
 */
namespace RALVALOR.Core.Tasks.Buildings
{
    using RALVALOR.Core.AgentBehaviour;
    using RALVALOR.Core.BehaviourTree;
    using RALVALOR.Core.Environments;
    using RALVALOR.Core.Models;
    using RALVALOR.Core.Models.Agents;
    using RALVALOR.Core.Models.Agents.Equipment;
    using RALVALOR.Core.Models.Buildings.Types;
    using RALVALOR.Core.Models.ResourceStorages;
    using RALVALOR.Core.Models.Tiles.GrowingResources.Poppies;

    public static class RedMedicineFarmTask
    {
        public static bool PreconditionFulfilled(Context<Agent> context)
        {
            // The decision comes only from MedicineFarmTask; this class adds no conditions of its
            // own.
            return MedicineFarmTask.CanDoTask<RedMedicineFarm, Poppy, IPoppies>(
                context,
                ResourceType.Poppy,
                ResourceType.RedMedicine,
                environment => environment.Poppies);
        }

        /// <summary>
        /// Built once when the class is initialised and shared by all agents using it; the two
        /// selectors read the red medicine farm's task entries from balancing and modifiers.
        /// </summary>
        public static readonly INode<Agent> Behaviour =
            MedicineFarmTask.Behaviour<RedMedicineFarm, Poppy, IPoppies>(
                AgentBehaviourTreeId.RedMedicineTask,
                ResourceType.Poppy,
                FrontEquipment.Poppies,
                ResourceType.RedMedicine,
                FrontEquipment.RedMedicine,
                balancing => balancing.Buildings.RedMedicineFarm.Task,
                modifiers => modifiers.Buildings.RedMedicineFarm.Task,
                environment => environment.Poppies,
                BehaviourStep.RedMedicineFarm_DeliveringRedMedicine,
                BehaviourStep.RedMedicineFarm_DeliveringRedMedicineToAccount,
                BehaviourStep.RedMedicineFarm_ProducingRedMedicine,
                BehaviourStep.RedMedicineFarm_DeliveringPoppies,
                BehaviourStep.RedMedicineFarm_HarvestingPoppies);
    }
}

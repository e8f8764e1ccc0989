/*
 * Configures the shared medicine-farm task for the green medicine farm: toads are the input
 * resource, green medicine is the output, and the environment's toad collection is the growing
 * source. Both the precondition and the behaviour tree come from MedicineFarmTask and use the same
 * type arguments and resource pair.
 */
using RALVALOR.Core.AgentBehaviour;
using RALVALOR.Core.BehaviourTree;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Agents.Equipment;
using RALVALOR.Core.Models.Buildings.Types;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Models.Tiles.GrowingResources.Toads;

namespace RALVALOR.Core.Tasks.Buildings
{
    public static class GreenMedicineFarmTask
    {
        public static bool PreconditionFulfilled(Context<Agent> context) =>
            MedicineFarmTask.CanDoTask<GreenMedicineFarm, Toad, IToads>(
                context,
                ResourceType.Toad,
                ResourceType.GreenMedicine,
                environment => environment.Toads
            );

        /// <summary>
        /// Supplies the balancing and modifier sections for this farm's task, the equipment shown
        /// while carrying toads and medicine, and the behaviour steps for each stage.
        /// </summary>
        public static readonly INode<Agent> Behaviour = MedicineFarmTask.Behaviour<GreenMedicineFarm, Toad, IToads>(
            AgentBehaviourTreeId.GreenMedicineTask,
            ResourceType.Toad,
            FrontEquipment.Toads,
            ResourceType.GreenMedicine,
            FrontEquipment.GreenMedicine,
            balancing => balancing.Buildings.GreenMedicineFarm.Task,
            modifiers => modifiers.Buildings.GreenMedicineFarm.Task,
            environment => environment.Toads,
            BehaviourStep.GreenMedicineFarm_DeliveringGreenMedicine,
            BehaviourStep.GreenMedicineFarm_DeliveringGreenMedicineToAccount,
            BehaviourStep.GreenMedicineFarm_ProducingGreenMedicine,
            BehaviourStep.GreenMedicineFarm_DeliveringToads,
            BehaviourStep.GreenMedicineFarm_HarvestingToads
        );
    }
}

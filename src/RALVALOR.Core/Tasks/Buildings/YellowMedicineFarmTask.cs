/*
 * Configures the shared medicine farm task for the yellow medicine farm with the mushroom and
 * yellow medicine resource types. Both the precondition and the tree come from MedicineFarmTask's
 * generic helpers, parameterised with the farm, the mushroom types and the environment's
 * mushrooms. This file supplies only the resource types, carried equipment, balancing and modifier
 * paths, and behaviour steps.
 */
using RALVALOR.Core.AgentBehaviour;
using RALVALOR.Core.BehaviourTree;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Agents.Equipment;
using RALVALOR.Core.Models.Buildings.Types;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Models.Tiles.GrowingResources.Mushrooms;

namespace RALVALOR.Core.Tasks.Buildings
{
    public static class YellowMedicineFarmTask
    {
        public static bool PreconditionFulfilled(Context<Agent> context) =>
            MedicineFarmTask.CanDoTask<YellowMedicineFarm, Mushroom, IMushrooms>(
                context,
                ResourceType.Mushroom,
                ResourceType.YellowMedicine,
                environment => environment.Mushrooms
            );

        /// <summary>
        /// The behaviour steps are passed by position, so their order must match the helper's
        /// parameters.
        /// </summary>
        public static readonly INode<Agent> Behaviour = MedicineFarmTask.Behaviour<YellowMedicineFarm, Mushroom, IMushrooms>(
            AgentBehaviourTreeId.YellowMedicineTask,
            ResourceType.Mushroom,
            FrontEquipment.Mushrooms,
            ResourceType.YellowMedicine,
            FrontEquipment.YellowMedicine,
            balancing => balancing.Buildings.YellowMedicineFarm.Task,
            modifiers => modifiers.Buildings.YellowMedicineFarm.Task,
            environment => environment.Mushrooms,
            BehaviourStep.YellowMedicineFarm_DeliveringYellowMedicine,
            BehaviourStep.YellowMedicineFarm_DeliveringYellowMedicineToAccount,
            BehaviourStep.YellowMedicineFarm_ProducingYellowMedicine,
            BehaviourStep.YellowMedicineFarm_DeliveringMushrooms,
            BehaviourStep.YellowMedicineFarm_HarvestingMushrooms
        );
    }
}

/*
 * Builds two behaviour trees for agents. Each tree picks the task subtree that matches the agent's
 * current BehaviourType. Both trees use the same pattern inside a selector: a Condition tests the
 * agent's CurrentBehaviour, and the Splice after it attaches that task's own tree. One tree covers
 * the many building jobs. The other covers only a secondary journey job. Each tree is a static
 * readonly field, so it is built once when its class is first used, and every reader shares that
 * one instance.
 */
using RALVALOR.Core.AgentBehaviour;
using RALVALOR.Core.BehaviourTree;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Tasks.Buildings;
using RALVALOR.Core.Tasks.Special;

namespace RALVALOR.Core.AgentBehaviour
{
    /// <summary>
    /// Holds the main dispatch tree for building jobs; it reads nothing from the agent except
    /// CurrentBehaviour.
    /// </summary>
    public static class AgentBuildingTasks
    {
        /// <summary>
        /// The conditions test distinct BehaviourType values, so at most one holds for a given
        /// agent. The hunters' hall has two values, HuntersHall_HuntingAnimals and
        /// HuntersHall_KillLocustHives, and each leads to a separate task tree. If CurrentBehaviour
        /// matches none of the listed values, no building task's tree is reached. To add a building
        /// job, add a Condition and Splice pair before End.
        /// </summary>
        public static readonly INode<Agent> Behaviour = new AgentTreeBuilder()
            .Selector("Select Building Task")
            .Condition("CopperFurnaceTask",
                context => context.Subject.CurrentBehaviour == BehaviourType.CopperFurnace)
            .Splice(CopperFurnaceTask.Behaviour)
            .Condition("CopperOreMineTask",
                context => context.Subject.CurrentBehaviour == BehaviourType.CopperOreMine)
            .Splice(CopperOreMineTask.Behaviour)
            .Condition("CropFarmTask",
                context => context.Subject.CurrentBehaviour == BehaviourType.CropFarm)
            .Splice(CropFarmTask.Behaviour)
            .Condition("ExcavationTask",
                context => context.Subject.CurrentBehaviour == BehaviourType.Excavation)
            .Splice(ExcavationTask.Behaviour)
            .Condition("ExplorerPlatformTask",
                context => context.Subject.CurrentBehaviour == BehaviourType.ExplorerPlatform)
            .Splice(ExplorerPlatformTask.Behaviour)
            .Condition("GranaryTask",
                context => context.Subject.CurrentBehaviour == BehaviourType.Granary)
            .Splice(GranaryTask.Behaviour)
            .Condition("GreenMedicineFarmTask",
                context => context.Subject.CurrentBehaviour == BehaviourType.GreenMedicineFarm)
            .Splice(GreenMedicineFarmTask.Behaviour)
            .Condition("HuntersHallTask",
                context => context.Subject.CurrentBehaviour == BehaviourType.HuntersHall_HuntingAnimals)
            .Splice(HuntersHallTask.Behaviour)
            .Condition("HuntersHallKillLocustHivesTask",
                context => context.Subject.CurrentBehaviour == BehaviourType.HuntersHall_KillLocustHives)
            .Splice(HuntersHallKillLocustHivesTask.Behaviour)
            .Condition("LumberCampTask",
                context => context.Subject.CurrentBehaviour == BehaviourType.LumberCamp)
            .Splice(LumberCampTask.Behaviour)
            .Condition("RedMedicineFarmTask",
                context => context.Subject.CurrentBehaviour == BehaviourType.RedMedicineFarm)
            .Splice(RedMedicineFarmTask.Behaviour)
            .Condition("SpiritLodgeTaskNew",
                context => context.Subject.CurrentBehaviour == BehaviourType.SpiritLodge)
            .Splice(SpiritLodgeTaskNew.Behaviour)
            .Condition("StockpileTask",
                context => context.Subject.CurrentBehaviour == BehaviourType.Stockpile)
            .Splice(StockpileTask.Behaviour)
            .Condition("StonePitTask",
                context => context.Subject.CurrentBehaviour == BehaviourType.StonePit)
            .Splice(StonePitTask.Behaviour)
            .Condition("TinkeryTask",
                context => context.Subject.CurrentBehaviour == BehaviourType.Tinkery)
            .Splice(TinkeryTask.Behaviour)
            .Condition("YellowMedicineFarmTask",
                context => context.Subject.CurrentBehaviour == BehaviourType.YellowMedicineFarm)
            .Splice(YellowMedicineFarmTask.Behaviour)
            .Condition("TradePostTask",
                context => context.Subject.CurrentBehaviour == BehaviourType.TradePost)
            .Splice(TradePostTask.Behaviour)
            .Condition("ShepherdsGatewayTask",
                context => context.Subject.CurrentBehaviour == BehaviourType.ShepherdsGateway)
            .Splice(ShepherdsGatewayTask.Behaviour)
            .End()
            .Build();
    }
    
    /// <summary>
    /// This class is not declared static, unlike the one above, even though its only member is
    /// static.
    /// </summary>
    public class AgentSecondaryBuildingTasks
    {
        /// <summary>
        /// Has a single branch: an agent whose CurrentBehaviour is Journey runs JourneyTask's tree,
        /// and any other value reaches no task.
        /// </summary>
        public static readonly INode<Agent> Behaviour = new AgentTreeBuilder()
            .Selector("Select Secondary Building Task")
            .Condition("ExplorerPlatform",
                context => context.Subject.CurrentBehaviour == BehaviourType.Journey)
            .Splice(JourneyTask.Behaviour)
            .End()
            .Build();
    }
}

/*
 * Guides an agent through helping build the monument's altar, offered only after the monument is
 * placed and while the altar is not built. An agent that is not registered walks to the altar
 * center and registers itself there as a constructer. From then on it mostly plays a pickaxe
 * mining animation and sometimes steps to a random tile just outside the altar hole. Registration
 * is stored on the shared altar object, so every branch condition reads monument state rather than
 * anything kept on the agent.
 */
using System.Linq;
using RALVALOR.Core.AgentBehaviour;
using RALVALOR.Core.BehaviourTree;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Agents.Equipment;
using RALVALOR.Core.Pathfinding;
using RALVALOR.Core.Util.Randomness;

namespace RALVALOR.Core.Tasks.Special.Monument
{
    public static class BuildAltarTask
    {
        /// <summary>
        /// Both checks read shared monument state, so the task stops being offered to all agents as
        /// soon as the altar is reported built.
        /// </summary>
        public static bool PreconditionMet(Context<Agent> context)
        {
            var monument = context.Environment.Monument;

            if (!monument.IsMonumentPlaced) return false;
            if (monument.IsAltarBuilt) return false;


            return true;
        }

        /// <summary>
        /// The three conditions split on whether the agent stands on the altar center and whether
        /// it is registered; together they cover every case and exclude one another, so one branch
        /// fits. Once registered, the agent stays in the second branch wherever it stands, choosing
        /// a move with weight 0.1 and the mining step with weight 0.9.
        /// </summary>
        public static readonly INode<Agent> Behaviour = new AgentTreeBuilder(AgentBehaviourTreeId.BuildAltarTask)
            .Selector("Build altar")
                .Condition("Is on altar center and not registered as constructer", IsOnAltarAndNotRegistered)
                .Do(BehaviourStep.BuildAltar_BuildingAltar, RegisterAsConstructer)
            .End()
                .Condition("Is registered as a constructer", IsRegisteredConstructer)
                .Random("Building altar randomness")
                    .Probability(_ => 0.1f)
                    .GoTo(0, BehaviourStep.BuildAltar_BuildingAltar, GoOntoHole)
                .End()
                .Probability(_ => 0.9f)
                .Do(BehaviourStep.BuildAltar_BuildingAltar, PerformAnimation)
                .AndPerform(AgentAnimation.Mining, RightHandEquipment.Pickaxe)
                .End()
                .End()
            .End()
                .Condition("Is not on altar center and is not registered as constructer", IsOutsideAltarAndNotRegistered)
                .GoTo(1, BehaviourStep.BuildAltar_GoingToAltar, GoToAltar)
            .End()
        .End()
        .Build();

        private static bool IsOnAltarAndNotRegistered(Context<Agent> context)
        {
            var monument = context.Environment.Monument;
            var agent = context.Subject;

            var isOnAltar = monument.Altar.Center.Equals(agent.CurrentPosition);
            var isRegistered = monument.Altar.IsConstructer(agent.Id);

            return isOnAltar && !isRegistered;
        }

        private static bool IsOutsideAltarAndNotRegistered(Context<Agent> context)
        {
            var monument = context.Environment.Monument;
            var agent = context.Subject;

            var isOnAltar = monument.Altar.Center.Equals(agent.CurrentPosition);
            var isRegistered = monument.Altar.IsConstructer(agent.Id);

            return !isOnAltar && !isRegistered;
        }

        private static bool IsRegisteredConstructer(Context<Agent> context)
        {
            var monument = context.Environment.Monument;
            var agentId = context.Subject.Id;

            return monument.Altar.IsConstructer(agentId);
        }

        /// <summary>
        /// Registration only happens while standing on the center, so the agent must reach it first
        /// even though the later work wanders around the hole.
        /// </summary>
        private static Status RegisterAsConstructer(Context<Agent> context)
        {
            var monument = context.Environment.Monument;
            var agent = context.Subject;

            monument.Altar.RegisterConstructer(agent);

            return Status.Success;
        }

        /// <summary>
        /// Chooses a random tile on the ring at HoleRadius + 1 from the hole center, leaving out
        /// the agent's own tile; with HoleRadius 2 the candidates are the tiles at distance 3. Only
        /// the next step toward that tile is returned.
        /// </summary>
        private static Movement? GoOntoHole(Context<Agent> context)
        {
            var monument = context.Environment.Monument;
            var pathfinding = context.Environment.Pathfinding;
            var agent = context.Subject;

            var altar = monument.Altar;
            var positionsAroundHole = altar.HoleCenter.AtDistance(context.Balancing.Monument.Altar.HoleRadius + 1)
                .Where(position => !position.Equals(agent.CurrentPosition));

            return pathfinding.NextTowards(positionsAroundHole.TakeRandomOne());
        }

        /// <summary>
        /// The mining animation and pickaxe are attached to this step by AndPerform in the tree, so
        /// the step itself only reports success.
        /// </summary>
        private static Status PerformAnimation(Context<Agent> context)
        {
            //does nothing
            return Status.Success;
        }

        private static Movement? GoToAltar(Context<Agent> context)
        {
            var monument = context.Environment.Monument;
            var pathfinding = context.Environment.Pathfinding;

            return pathfinding.NextTowards(monument.Altar.Center);
        }
    }
}

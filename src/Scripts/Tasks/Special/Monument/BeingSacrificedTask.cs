/*
 * Drives the victim of a monument sacrifice. The precondition selects the agent, and the tree
 * walks it to the altar's bridge position, starts the sacrifice there, and holds it scared while
 * the sacrifice runs.
 */
using RALVALOR.Core.AgentBehaviour;
using RALVALOR.Core.BehaviourTree;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Monument.Sacrificing;
using RALVALOR.Core.Pathfinding;
using RALVALOR.Core.Util.Randomness;

namespace RALVALOR.Core.Tasks.Special.Monument
{
    public static class BeingSacrificedTask
    {
        /// <summary>
        /// All four checks must hold, and the &gt;= compares enum values, so it accepts Waiting and
        /// every state declared after it. Because &amp;&amp; short-circuits, Sacrifice is read only
        /// once the monument is placed and the altar built.
        /// </summary>
        public static bool PreconditionFulfilled(Context<Agent> context) => context.Environment.Monument.IsMonumentPlaced
                                                                         && context.Environment.Monument.IsAltarBuilt
                                                                         && context.Environment.Monument.Sacrifice.State >= MonumentSacrificeState.Waiting
                                                                         && context.Environment.Monument.Sacrifice.IsVictim(context.Subject.Id);

        /// <summary>
        /// The two MovingSacrificeToAltar conditions split on whether CurrentPosition equals
        /// Altar.BridgePosition, using static Equals so the position type's own equality decides.
        /// Example: each time the tree runs away from the bridge, GoTo takes the next pathfinding
        /// step toward it; on the run where the agent stands on it, the third branch calls
        /// StartSacrifice. Only InProgress and MovingSacrificeToAltar have branches.
        /// </summary>
        public static readonly INode<Agent> Behaviour = new AgentTreeBuilder(AgentBehaviourTreeId.BeingSacrificedTask)
                                                       .Selector("Sacrificing")
                                                       .Condition("Is being sacrificed", context => context.Environment.Monument.Sacrifice.State == MonumentSacrificeState.InProgress)
                                                       .Do(BehaviourStep.BeingSacrificed_BeingSacrificed, _ => Status.Success)
                                                       .AndPerform(AgentAnimation.StayingScared).End()
                                                       .Condition("Being taken to altar, not on bridge position", context => context.Environment.Monument.Sacrifice.State == MonumentSacrificeState.MovingSacrificeToAltar && !Equals(context.Subject.CurrentPosition, context.Environment.Monument.Altar.BridgePosition))
                                                       .GoTo(id: 0, BehaviourStep.BeingSacrificed_GoingToAltar, context => context.Environment.Pathfinding.NextTowards(context.Environment.Monument.Altar.BridgePosition))
                                                       .End()
                                                       .Condition("Being taken to altar, is on bridge position", context => context.Environment.Monument.Sacrifice.State == MonumentSacrificeState.MovingSacrificeToAltar && Equals(context.Subject.CurrentPosition, context.Environment.Monument.Altar.BridgePosition))
                                                       .Do(BehaviourStep.BeingSacrificed_BeingSacrificed, context => { context.Environment.Monument.Sacrifice.StartSacrifice(); return Status.Success; })
                                                       .End()
                                                       .End()
                                                       .Build();
    }
}

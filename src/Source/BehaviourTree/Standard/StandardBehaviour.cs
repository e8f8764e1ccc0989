/*
 * Assembles the behaviour tree for an Agent as one score selector. Each branch pairs a scoring
 * lambda with an action lambda and a subtree of task nodes spliced in from a task class. A scoring
 * lambda drops its branch by returning null or Scoring.NoScore(), or returns a number to compete.
 * The action lambda writes the branch's BehaviourType into the agent's CurrentBehaviour. Most
 * branches add a bonus when that behaviour is already current, which favours the behaviour under
 * way over a newcomer with a close score.
 */
using RALVALOR.Core.BehaviourTree;
using RALVALOR.Core.BehaviourTree.Nodes;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Caravan;
using RALVALOR.Core.Models.Rituals;

namespace RALVALOR.Core.AgentBehaviour
{
    /// <summary>
    /// Agent behaviour whose whole logic is the tree produced by BuildTree; the class adds no state
    /// of its own.
    /// </summary>
    public class StandardBehaviour : Behaviour<Agent>
    {
        /// <summary>
        /// Builds a fresh tree for each instance and hands its root to the Behaviour&lt;Agent&gt;
        /// base.
        /// </summary>
        public StandardBehaviour() : base(BuildTree())
        {
        }

        /// <summary>
        /// The chain must keep its shape: ScoreSelector opens the selector, each Score is followed
        /// by the Splice holding its subtree, End closes the selector, and Build returns the root
        /// node.
        /// </summary>
        private static INode<Agent> BuildTree()
        {
            return new AgentTreeBuilder()
                .ScoreSelector("Top Level Scoring")
                .Score("Being weird", context =>
                {
                    // Nearly every branch first asks whether the current behaviour may be
                    // interrupted by this one, so a protected behaviour can't be pre-empted by any
                    // branch that makes this check.
                    if (context.Subject.CurrentBehaviourCannotBeInterruptedBy(BehaviourType.BeingWeird))
                        return null;

                    // A BeingWeirdStep of zero in the agent's modifiers turns this branch off.
                    if (context.Modifiers.Agent.Behaviour.BeingWeirdStep == 0)
                        return null;

                    // Gives 200 when starting and 250 while already being weird.
                    var scoreOffset = context.Subject.CurrentBehaviour == BehaviourType.BeingWeird ? 50 : 0;
                    return 200 + scoreOffset;
                }, context => context.Subject.CurrentBehaviour = BehaviourType.BeingWeird)
                .Splice(Tasks.Special.BeingWeird.BeingWeirdTask.Behaviour)
                .Score("Build monument altar", context =>
                {
                    // The four monument branches share this shape: only insane agents, then the
                    // task's own precondition, then the shared MonumentTasksScore from balancing,
                    // so all four score the same whenever they qualify.
                    if (!context.Subject.Insanity.IsInsane)
                        return null;

                    if (!Tasks.Special.Monument.BuildAltarTask.PreconditionMet(context))
                        return null;

                    return context.Balancing.Monument.MonumentTasksScore;
                }, context => context.Subject.CurrentBehaviour = BehaviourType.BuildAltar)
                .Splice(Tasks.Special.Monument.BuildAltarTask.Behaviour)
                .Score("Deliver relic", context =>
                {
                    if (!context.Subject.Insanity.IsInsane)
                        return null;

                    if (!Tasks.Special.Monument.DeliverRelicTask.PreconditionsMet(context))
                        return null;

                    return context.Balancing.Monument.MonumentTasksScore;
                }, context => context.Subject.CurrentBehaviour = BehaviourType.DeliverRelic)
                .Splice(Tasks.Special.Monument.DeliverRelicTask.Behaviour)
                .Score("Build Monument", context =>
                {
                    if (!context.Subject.Insanity.IsInsane)
                        return null;

                    if (!Tasks.Special.Monument.BuildMonumentTask.PreconditionsMet(context))
                        return null;

                    return context.Balancing.Monument.MonumentTasksScore;
                }, context => context.Subject.CurrentBehaviour = BehaviourType.BuildMonument)
                .Splice(Tasks.Special.Monument.BuildMonumentTask.Behaviour)
                
                .Score("Sacrificing", context =>
                {
                    if (!context.Subject.Insanity.IsInsane)
                        return null;

                    if (!Tasks.Special.Monument.SacrificingTask.PreconditionsMet(context))
                        return null;

                    return context.Balancing.Monument.MonumentTasksScore;
                }, context => context.Subject.CurrentBehaviour = BehaviourType.Sacrificing)
                .Splice(Tasks.Special.Monument.SacrificingTask.Behaviour)
                .Score("Being sacrificed", context =>
                {
                    // Unlike the other monument branches, being sacrificed does not require the
                    // agent to be insane.
                    if (!Tasks.Special.Monument.BeingSacrificedTask.PreconditionFulfilled(context))
                        return null;

                    return context.Balancing.Monument.MonumentTasksScore;
                }, context => context.Subject.CurrentBehaviour = BehaviourType.BeingSacrificed)
                .Splice(Tasks.Special.Monument.BeingSacrificedTask.Behaviour)
                .Score("InShock", context =>
                {
                    if (context.Modifiers.Agent.Behaviour.CannotGoIntoShock)
                        return null;

                    if (context.Subject.CurrentBehaviourCannotBeInterruptedBy(BehaviourType.InShock))
                        return null;

                    // First gate: fear minus twice neuroticism must exceed 50. With fear 60 and
                    // neuroticism 3 this gives 54, which passes.
                    if (context.Subject.Fear.Value - context.Subject.BasicTraits.Neuroticism.Value * 2 <= 50)
                        return null;

                    // An agent already in shock stays at 200 without the stricter entry check
                    // below, so leaving shock needs only the first test to fail.
                    if (context.Subject.CurrentBehaviour == BehaviourType.InShock)
                        return 200;

                    // Entry needs fear plus twice neuroticism of at least 75: fear 60 and
                    // neuroticism 3 gives 66, so no shock; fear 70 gives 64 then 76, so the score
                    // is 200.
                    if (context.Subject.Fear.Value + context.Subject.BasicTraits.Neuroticism.Value * 2 < 75)
                        return null;

                    return 200;
                }, context => context.Subject.CurrentBehaviour = BehaviourType.InShock)
                .Splice(Tasks.Special.InShockTask.Behaviour)
                .Score("FollowingOutpostCaravan", context =>
                {
                    // Both caravan branches set the same FollowingCaravan behaviour; the interface
                    // of CaravanToFollow picks which follow subtree runs.
                    if (context.Subject.CurrentBehaviourCannotBeInterruptedBy(BehaviourType.FollowingCaravan))
                        return null;

                    if (!(context.Subject.CaravanToFollow is IOutpostCaravan))
                        return null;

                    // Yields 200, or 220 while already following a caravan.
                    var bonus = context.Subject.CurrentBehaviour == BehaviourType.FollowingCaravan ? 20 : 0;
                    return 200 + bonus;
                }, context => context.Subject.CurrentBehaviour = BehaviourType.FollowingCaravan)
                .Splice(Tasks.Special.FollowCaravanTask.OutpostCaravanFollowBehaviour)
                .Score("FollowingTradeCaravan", context =>
                {
                    if (context.Subject.CurrentBehaviourCannotBeInterruptedBy(BehaviourType.FollowingCaravan))
                        return null;
                
                    // Same as the outpost branch, but for a caravan that is an ITradeCaravan.
                    if (!(context.Subject.CaravanToFollow is ITradeCaravan))
                        return null;

                    var bonus = context.Subject.CurrentBehaviour == BehaviourType.FollowingCaravan ? 20 : 0;
                    return 200 + bonus;
                }, context => context.Subject.CurrentBehaviour = BehaviourType.FollowingCaravan)
                .Splice(Tasks.Special.FollowCaravanTask.TradeCaravanFollowBehaviour)

                .Score("RetreatToLight", context =>
                {
                    // This branch returns the Scoring helper's NoScore rather than a bare null.
                    if (context.Subject.CurrentBehaviourCannotBeInterruptedBy(BehaviourType.RetreatToLight))
                        return Scoring.NoScore();

                    if (context.Modifiers.Agent.Behaviour.IgnoresNightHorn)
                        return Scoring.NoScore();

                    // The modifier value serves as the base score; zero switches the branch off.
                    var retreatToLightScoreOffset = context.Modifiers.Agent.Behaviour.RetreatToLightScoreOffset;
                
                    if (retreatToLightScoreOffset == 0)
                        return Scoring.NoScore();
                
                    // An agent already on a tile with fire light above zero has nowhere to retreat
                    // to.
                    if (context.Environment.Tiles.IsOn<Models.Tiles.ITile>(tile => tile.Lightable.FireLightIntensity > 0))
                        return Scoring.NoScore();
                
                    var offset = context.Subject.CurrentBehaviour == BehaviourType.RetreatToLight ? 20 : 0;
                    // Passes the score along with the task's precondition and behaviour type; an
                    // offset of 30 gives 30, or 50 while already retreating.
                    return Scoring.FromScore(retreatToLightScoreOffset + offset, context, Tasks.Special.RetreatToLightTask.PreconditionFulfilled, BehaviourType.RetreatToLight);
                }, context => context.Subject.CurrentBehaviour = BehaviourType.RetreatToLight)
                .Splice(Tasks.Special.RetreatToLightTask.Behaviour)

                .Score("Running Away", context =>
                {
                    if (context.Subject.CurrentBehaviourCannotBeInterruptedBy(BehaviourType.RunningAway))
                        return null;

                    // The RunningAwayScoreOffset modifier is the whole score; only positive values
                    // take part.
                    var panickingScoreOffset = context.Modifiers.Agent.Behaviour.RunningAwayScoreOffset;
                
                    // Zero or negative offsets fall through to null.
                    if (panickingScoreOffset > 0)
                        return panickingScoreOffset;

                    return null;
                }, context => context.Subject.CurrentBehaviour = BehaviourType.RunningAway)
                .Splice(Tasks.Special.RunningAwayTask.Behaviour)

                .Score("Getting out of water", context =>
                {
                    if (context.Subject.CurrentBehaviourCannotBeInterruptedBy(BehaviourType.GettingOutOfWater))
                        return Scoring.NoScore();

                    // An agent on a tile whose water level is None is already out of the water.
                    if (context.Environment.Water.IsOn<Models.Tiles.Water.ITileWater>(tileWater => tileWater.WaterLevel == Models.Water.WaterLevel.None))
                        return Scoring.NoScore();

                    // Only agents whose modifiers set StayOutOfWater try to leave water.
                    if (!context.Modifiers.Agent.Behaviour.StayOutOfWater)
                        return Scoring.NoScore();

                    var offset = context.Subject.CurrentBehaviour == BehaviourType.GettingOutOfWater ? 20 : 0;
                    // A fixed 250, or 270 while already getting out of water.
                    return Scoring.FromScore(250 + offset, context, Tasks.Special.GetOutOfWaterTask.PreconditionFulfilled, BehaviourType.GettingOutOfWater);
                }, context => context.Subject.CurrentBehaviour = BehaviourType.GettingOutOfWater)
                .Splice(Tasks.Special.GetOutOfWaterTask.Behaviour)
                .Score("Panic", context =>
                {
                    // Panic uses the same positive-offset pattern as running away, with an extra
                    // CannotPanic opt-out checked first.
                    if (context.Modifiers.Agent.Behaviour.CannotPanic)
                        return null;

                    if (context.Subject.CurrentBehaviourCannotBeInterruptedBy(BehaviourType.Panicking))
                        return null;

                    // Positive PanickingScoreOffset values become the score as they are.
                    var panickingScoreOffset = context.Modifiers.Agent.Behaviour.PanickingScoreOffset;
                
                    if (panickingScoreOffset > 0)
                        return panickingScoreOffset;

                    return null;
                }, context => context.Subject.CurrentBehaviour = BehaviourType.Panicking)
                .Splice(Tasks.Special.PanickingTask.Behaviour)
                .Score("Riot", context =>
                {
                    if (context.Subject.CurrentBehaviourCannotBeInterruptedBy(BehaviourType.Rioting))
                        return null;

                    // Riot, argue and brawl each return their own positive modifier offset as the
                    // score, otherwise null.
                    var riotingScoreOffset = context.Modifiers.Agent.Behaviour.RiotingScoreOffset;
                
                    if (riotingScoreOffset > 0)
                        return riotingScoreOffset;

                    return null;
                }, context => context.Subject.CurrentBehaviour = BehaviourType.Rioting)
                .Splice(Tasks.Special.RiotingTask.Behaviour)

                .Score("Arguing", context =>
                {
                    if (context.Subject.CurrentBehaviourCannotBeInterruptedBy(BehaviourType.Arguing))
                        return null;

                    // Arguing follows the same positive-offset rule with ArguingScoreOffset.
                    var arguingScoreOffset = context.Modifiers.Agent.Behaviour.ArguingScoreOffset;
                
                    if (arguingScoreOffset > 0)
                        return arguingScoreOffset;

                    return null;
                }, context => context.Subject.CurrentBehaviour = BehaviourType.Arguing)
                .Splice(Tasks.Special.ArguingTask.Behaviour)

                .Score("Brawling", context =>
                {
                    if (context.Subject.CurrentBehaviourCannotBeInterruptedBy(BehaviourType.Brawling))
                        return null;

                    // Brawling follows the same positive-offset rule with BrawlingScoreOffset.
                    var brawlingScoreOffset = context.Modifiers.Agent.Behaviour.BrawlingScoreOffset;
                
                    if (brawlingScoreOffset > 0)
                        return brawlingScoreOffset;

                    return null;
                }, context => context.Subject.CurrentBehaviour = BehaviourType.Brawling)
                .Splice(Tasks.Special.BrawlingTask.Behaviour)

                .Score("Eat", context =>
                {
                    // An uninterruptible current behaviour returns a FromScore built from null and
                    // false instead of NoScore.
                    if (context.Subject.CurrentBehaviourCannotBeInterruptedBy(BehaviourType.Eat))
                        return Scoring.FromScore(null, false);

                    var agent = context.Subject;
                    // Eating keeps a 20 point bonus while it is the current behaviour.
                    var offset = agent.CurrentBehaviour == BehaviourType.Eat ? 20 : 0;
                    // Food need maps -3 to 82, -2 to 52, -1 to 42, 0 to 32 and 1 to 22, plus the
                    // bonus; at -1 while eating the score is 62. Any other value, 2 included,
                    // gives null.
                    var score = agent.Needs.Food.Value switch
                    {
                        -3 => 80 + offset + 2,
                        -2 => 50 + offset + 2,
                        -1 => 40 + offset + 2,
                        0 => 30 + offset + 2,
                        1 => 20 + offset + 2,
                        _ => null as int?
                    };
                    // The eating task's precondition travels with the score into FromScore.
                    return Scoring.FromScore(score, context, Tasks.Needs.EatingTask.PreconditionFulfilled, BehaviourType.Eat);
                }, context => context.Subject.CurrentBehaviour = BehaviourType.Eat)
                .Splice(Tasks.Needs.EatingTask.Behaviour)

                .Score("Sleep", context =>
                {
                    if (context.Subject.CurrentBehaviourCannotBeInterruptedBy(BehaviourType.Sleep))
                        return Scoring.NoScore();
                
                    var agent = context.Subject;
                    // Sleep's bonus is 50, larger than eating's 20.
                    var offset = agent.CurrentBehaviour == BehaviourType.Sleep ? 50 : 0;
                    // Sleep adds 1 where eating adds 2, so at the same need level with neither
                    // under way eating wins by one point: at 0 it is 32 against 31. At level 2 the
                    // score is just the bonus: 0, or 50 for an agent already asleep.
                    var score = agent.Needs.Sleep.Value switch
                    {
                        -3 => 80 + 1 + offset,
                        -2 => 50 + 1 + offset,
                        -1 => 40 + 1 + offset,
                        0 => 30 + 1 + offset,
                        1 => 20 + 1 + offset,
                        2 => offset,
                        _ => null as int?
                    };
                    // The tent sleeping task's precondition travels with the sleep score.
                    return Scoring.FromScore(score, context, Tasks.Needs.TentSleepingTask.PreconditionFulfilled,
                        BehaviourType.Sleep);
                }, context => context.Subject.CurrentBehaviour = BehaviourType.Sleep)
                .Splice(Tasks.Needs.TentSleepingTask.Behaviour)

                .Score ("Attend Ritual", context =>
                {                
                    if (context.Subject.CurrentBehaviourCannotBeInterruptedBy(BehaviourType.AttendRitual))
                        return null;
                
                    var agent = context.Subject;
                    // The ritual branch only scores when a spirit lodge in sight passes the test
                    // below.
                    if (!context.Environment.Buildings.IsInSight<Models.Buildings.Types.SpiritLodge>(
                        (spiritLodge) =>
                        {
                            var ritual = spiritLodge.Ritual;
                            // During the call the agent's ritual modifiers decide whether it may
                            // join; in the later statuses only an agent that has joined counts.
                            if (ritual.Status == RitualStatus.CallingTheTribe)
                                return context.Modifiers.Agent.Ritual.CanJoin(ritual);
                            // The property patterns also require the ritual to be non-null.
                            if (ritual is { Status: RitualStatus.Ongoing } && ritual.HasJoined(agent))
                                return true;
                            if (ritual is { Status: RitualStatus.Cooldown } && ritual.HasJoined(agent))
                                return true;
                            if (ritual is { Status: RitualStatus.Ending } && ritual.HasJoined(agent))
                                return true;
                            // Any other status, or a ritual the agent has not joined, does not
                            // count.
                            return false;

                        }))
                        return null;

                    var offset = agent.CurrentBehaviour == BehaviourType.AttendRitual ? 50 : 0; 
                    // Spiritual need from -3 to -1 scores 73, then 33, 23, 13 and 3 for 0 to 3,
                    // plus 50 while attending; a value of 1 while attending gives 73.
                    return agent.Needs.Spiritual.Value switch
                    {
                        -3 => 73 + offset,
                        -2 => 73 + offset,
                        -1 => 73 + offset,
                        0 => 33 + offset,
                        1 => 23 + offset,
                        2 => 13 + offset,
                        3 => 3 + offset,
                        _ => null as int?
                    };
                }, context  => context.Subject.CurrentBehaviour = BehaviourType.AttendRitual)
                .Splice(Tasks.Needs.AttendRitualTask.Behaviour)

                .Score("Attend Eclipse Ritual", context =>
                {                
                    if (context.Subject.CurrentBehaviourCannotBeInterruptedBy(BehaviourType.AttendEclipseRitual))
                        return null;
                
                    var agent = context.Subject;
                    // The eclipse branch needs an eclipse ritual building in sight whose ritual
                    // passes the status test below.
                    if (!context.Environment.Buildings.IsInSight<Models.EclipseRituals.IEclipseRitualBuilding>(
                            (eclipseRitualBuilding) =>
                            {
                                var ritual = eclipseRitualBuilding.EclipseRitual;
                                // A ritual still being prepared never draws agents.
                                if (ritual.Status == Models.EclipseRituals.EclipseRitualStatus.Preparing)
                                    return false;
                                // While calling the tribe any agent may come, with no modifier
                                // check, unlike the spirit lodge ritual.
                                if (ritual.Status == Models.EclipseRituals.EclipseRitualStatus.CallingTheTribe)
                                    return true;
                                // Ongoing, cooldown and ending rituals only keep agents that have
                                // already joined.
                                if (ritual is { Status: Models.EclipseRituals.EclipseRitualStatus.Ongoing } && ritual.HasJoined(agent))
                                    return true;
                                if (ritual is { Status: Models.EclipseRituals.EclipseRitualStatus.Cooldown } && ritual.HasJoined(agent))
                                    return true;
                                return ritual is { Status: Models.EclipseRituals.EclipseRitualStatus.Ending } && ritual.HasJoined(agent);
                            }))
                        return null;

                    var offset = agent.CurrentBehaviour == BehaviourType.AttendEclipseRitual ? 50 : 0;
                    // Fixed 73, or 123 while already attending.
                    return 73 + offset;
                    
                }, context  => context.Subject.CurrentBehaviour = BehaviourType.AttendEclipseRitual)
                .Splice(Tasks.Special.AttendEclipseRitualTask.Behaviour)

                .Score("Secondary building task", context =>
                {
                    // Only agents assigned to a secondary worker building take part.
                    if (!context.Subject.IsAssignedToSecondaryWorkerBuilding)
                        return Scoring.NoScore();

                    // Casts the assigned building to ISecondaryWorkersBuilding for its secondary
                    // behaviour, falling back to None when there is no assignment.
                    var behaviour = context.Subject.AssignedBuilding
                        .MapEnum(b => ((Models.Buildings.Assignments.ISecondaryWorkersBuilding) b).SecondaryBehaviour)
                        .OrElse(BehaviourType.None);
                    if (context.Subject.CurrentBehaviourCannotBeInterruptedBy(behaviour))
                        return Scoring.NoScore();
                
                
                    // Base 40, or 70 while already doing the building's behaviour.
                    var offset = behaviour == context.Subject.CurrentBehaviour ? 30 : 0;
                    // The precondition comes from the behaviour value itself rather than a fixed
                    // task class.
                    return Scoring.FromScore(40 + offset, context, c => behaviour.PreconditionFulfilled(c), behaviour);
                }, context  => context.Subject.CurrentBehaviour =
                    ((Models.Buildings.Assignments.ISecondaryWorkersBuilding)context.Subject.AssignedBuilding.Value).SecondaryBehaviour)
                .Splice(AgentSecondaryBuildingTasks.Behaviour)

                .Score("Building Task", context =>
                {
                    // Without an assigned building there is no work behaviour to score.
                    if (context.Subject.AssignedBuilding.IsEmpty)
                        return Scoring.NoScore();
                    
                    // Reads the building's primary behaviour, falling back to None when empty.
                    var behaviour = context.Subject.AssignedBuilding
                        .MapEnum(b => b.Behaviour)
                        .OrElse(BehaviourType.None);
                    if (context.Subject.CurrentBehaviourCannotBeInterruptedBy(behaviour))
                        return Scoring.NoScore();
                
                
                    // Also 40, or 70 while already doing the building's primary behaviour. The
                    // final Idling branch has no guard and a constant score of 1, so it is never
                    // dropped.
                    var offset = behaviour == context.Subject.CurrentBehaviour ? 30 : 0;
                    return Scoring.FromScore(40 + offset, context, c => behaviour.PreconditionFulfilled(c), behaviour);
                }, context  => context.Subject.CurrentBehaviour = context.Subject.AssignedBuilding.Value.Behaviour)
                .Splice(AgentBuildingTasks.Behaviour)

                .Score("Idling", _ => 1, context => context.Subject.CurrentBehaviour = BehaviourType.Idle)
                .Splice(Tasks.IdlingTask.Behaviour)
                .End()
                .Build();
        }
    }
}

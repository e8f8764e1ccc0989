/*
 * Builds the behaviour tree that drives an antelope, as a selector with three branches. A dead
 * antelope does nothing. An antelope whose herd has a flight destination moves toward it.
 * Otherwise a random branch, weighted by balancing probabilities, makes it wander within the herd
 * radius, walk toward the herd centre, or idle while playing the stand animation. The tree is
 * built once per instance and handed to the base Behaviour constructor.
 */
namespace RALVALOR.Core.AnimalBehaviours
{
    using System.Linq;
    using RALVALOR.Core.BehaviourTree;
    using RALVALOR.Core.Models.Animals;
    using RALVALOR.Core.Util.Randomness;

    public class AntelopeBehaviour : Behaviour<Antelope>
    {
        public AntelopeBehaviour() : base(BuildTree()){}

        /// <summary>
        /// Static because it runs inside the base constructor call, before the instance exists.
        /// </summary>
        private static INode<Antelope> BuildTree()
        {
            var builder = new AntelopeTreeBuilder(subTreeId: 1);

            return builder
                .Selector("Standard Behaviour")
                    .Condition("If dead", context => context.Subject.IsDead)
                        .Do(BehaviourStep.None)
                    .End()

                    .Condition("In flight mode", context => context.Subject.Herd.FlightDestination != null)
                        .GoTo(id: 1, BehaviourStep.None, context =>
                            context.Environment.Pathfinding.TryToMoveTowards(context.Subject.Herd.FlightDestination)
                        )
                    .End()

                    .Random("Movement")
                        .Probability(context => context.Balancing.Animals.Antelope.WalkAroundP)
                        .Do(id: 2, BehaviourStep.None, context =>
                            {
                                // Candidate moves are only those whose target lies within the herd
                                // radius. The cast to nullable Movement lets the check below see
                                // an empty pick as null instead of a default struct.
                                var move = context.Environment.Pathfinding.Moves
                                    .Where(m => context.Subject.Herd.IsWithingRadius(m.To))
                                    .Cast<Pathfinding.Movement?>()
                                    .TakeRandomOne();

                                // When no move qualifies, the node reports Done and the antelope
                                // stays where it is.
                                if (move == null)
                                {
                                    return Done.Instance;
                                }

                                // The move is applied before it is returned, so the returned value
                                // describes a step already taken.
                                context.Subject.Move(move.Value);
                                return move;
                            })
                    .End()
                    .Probability(context => context.Balancing.Animals.Antelope.WalkToHerdCenterP)
                        .GoTo(id: 3, BehaviourStep.None, context =>
                            context.Environment.Pathfinding.TryToMoveTowards(context.Subject.Herd.HerdCenter)
                        )
                    .End()

                    .Probability(context => context.Balancing.Animals.Antelope.IdleP)
                        .Do(BehaviourStep.None, _ => Status.Success)
                            .AndPerform(AnimalAnimation.Stand)
                    .End()
                    .End()
                .End()
                
            .Build();
        }
    }
}

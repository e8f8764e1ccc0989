/*
 * Adds animation support to the generic antelope tree builder. Its GetInstance returns this
 * object, so the base fluent methods can chain into AndPerform.
 */
namespace RALVALOR.Core.AnimalBehaviours
{
    using RALVALOR.Core.BehaviourTree;
    using RALVALOR.Core.Models.Animals;

    public class AntelopeTreeBuilder : TreeBuilder<Antelope, AntelopeTreeBuilder>
    {
        public AntelopeTreeBuilder(int subTreeId) : base(subTreeId){}

        /// <summary>
        /// Attaches an evaluate hook that plays the given animation on the subject, as the idle
        /// branch does with Stand.
        /// </summary>
        public AntelopeTreeBuilder AndPerform(AnimalAnimation animation)
        {
            return OnEvaluate(context =>
            {
                context.Subject.PerformAnimation(animation);
            });
        }
        
        /// <summary>
        /// Returning this keeps the fluent chain typed as AntelopeTreeBuilder, so AndPerform stays
        /// reachable after base methods.
        /// </summary>
        protected override AntelopeTreeBuilder GetInstance() => this; 
    }
}

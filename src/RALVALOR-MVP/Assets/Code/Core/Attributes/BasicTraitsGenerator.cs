/*
 * Creates randomized trait sets. It builds one random value generator per trait from the balancing
 * distributions once, then reuses them on every Generate call to draw a fresh value for each of
 * the five traits.
 */
namespace RALVALOR.Core.Attributes
{
    using RALVALOR.Core.Balancings;
    using RALVALOR.Core.Balancings.Agents.Personality;
    using RALVALOR.Core.Modifications;
    using RALVALOR.Core.Util.Randomness;

    public class BasicTraitsGenerator
    {
        private readonly RandomValueGenerator<int> _agreeableness;
        private readonly RandomValueGenerator<int> _opennessToExperience;
        private readonly RandomValueGenerator<int> _conscientiousness;
        private readonly RandomValueGenerator<int> _extraversion;
        private readonly RandomValueGenerator<int> _neuroticism;

        /// <summary>
        /// The generators are built once here, so later changes to the balancing distributions are
        /// not picked up by this instance.
        /// </summary>
        public BasicTraitsGenerator(BasicTraitsBalancing balancing)
        {
            _agreeableness = new RandomValueGenerator<int>(balancing.AgreeablenessDistribution);
            _opennessToExperience = new RandomValueGenerator<int>(balancing.OpennessToExperienceDistribution);
            _conscientiousness = new RandomValueGenerator<int>(balancing.ConscientiousnessDistribution);
            _extraversion = new RandomValueGenerator<int>(balancing.ExtraversionDistribution);
            _neuroticism = new RandomValueGenerator<int>(balancing.NeuroticismDistribution);
        }

        /// <summary>
        /// The raw draws become base values without clamping. Only the effective Value is limited
        /// to -3..3, inside BasicTrait. Argument order must match the BasicTraits constructor.
        /// </summary>
        public IBasicTraits Generate(AgentBasicTraitsModifiers modifiers, ModificationsContext modificationsContext)
        {
            return new BasicTraits(
                _agreeableness.Generate(), 
                _opennessToExperience.Generate(), 
                _conscientiousness.Generate(), 
                _extraversion.Generate(), 
                _neuroticism.Generate(), 
                modifiers, 
                modificationsContext);
        }
    }
}

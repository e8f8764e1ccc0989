/*
 * Groups an agent's five personality traits. Each trait is built from a starting value, and all
 * five share the same modifiers and modifications context. Tick forwards to every trait so each
 * recomputes from its base and offset. ByType gives enum-based access, and ToDto snapshots the
 * current effective values.
 */
namespace RALVALOR.Core.Attributes
{
    using System;
    using RALVALOR.Core.Balancings.Agents.Personality;
    using RALVALOR.Core.Modifications;
    using RALVALOR.Core.Time;

    public class BasicTraits : IBasicTraits, ITickable
    {
        private readonly AgentBasicTraitsModifiers _modifiers;

        public BasicTraits(
            int agreeableness, 
            int opennessToExperience, 
            int conscientiousness, 
            int extraversion, 
            int neuroticism, 
            AgentBasicTraitsModifiers modifiers, 
            ModificationsContext modificationsContext
        ) {
            _modifiers = modifiers;
            // Each BasicTrait subscribes to the disabled modifications on its own, so creating
            // five traits sets up five subscriptions.
            Agreeableness = new BasicTrait(BasicTraitType.Agreeableness, agreeableness, modifiers, modificationsContext);
            OpennessToExperience = new BasicTrait(BasicTraitType.OpennessToExperience, opennessToExperience, modifiers, modificationsContext);
            Conscientiousness = new BasicTrait(BasicTraitType.Conscientiousness, conscientiousness, modifiers, modificationsContext);
            Extraversion = new BasicTrait(BasicTraitType.Extraversion, extraversion, modifiers, modificationsContext);
            Neuroticism = new BasicTrait(BasicTraitType.Neuroticism, neuroticism, modifiers, modificationsContext);
        }

        #region ITickable
        /// <summary>
        /// Forwards each tick to all five traits in a fixed order. Each trait raises OnChanged only
        /// if its own effective value changed.
        /// </summary>
        public void Tick(Tick tick)
        {
            Agreeableness.Tick(tick);
            OpennessToExperience.Tick(tick);
            Conscientiousness.Tick(tick);
            Extraversion.Tick(tick);
            Neuroticism.Tick(tick);
        }
        #endregion

        #region IBasicTraits
        public IBasicTrait Agreeableness { get; }

        public IBasicTrait OpennessToExperience { get; }

        public IBasicTrait Conscientiousness { get; }

        public IBasicTrait Extraversion { get; }

        public IBasicTrait Neuroticism { get; }

        /// <summary>
        /// Any type outside the five traits throws ArgumentOutOfRangeException.
        /// </summary>
        public IBasicTrait ByType(BasicTraitType type) => type switch
        {
            BasicTraitType.Agreeableness => Agreeableness,
            BasicTraitType.OpennessToExperience => OpennessToExperience,
            BasicTraitType.Conscientiousness => Conscientiousness,
            BasicTraitType.Extraversion => Extraversion,
            BasicTraitType.Neuroticism => Neuroticism,
            _ => throw new ArgumentOutOfRangeException(nameof(type), type, null)
        };
        #endregion
        
        /// <summary>
        /// Stores each trait's effective Value, which includes modifier offsets and reads 0 while
        /// traits are disabled. It does not store the base values.
        /// </summary>
        public BasicTraitsDto ToDto()
        {
            return new BasicTraitsDto(Agreeableness.Value, OpennessToExperience.Value, Conscientiousness.Value, Extraversion.Value, Neuroticism.Value);
        }
        /// <summary>
        /// Reads the shared modifiers directly, so it matches every trait's IsDisabled.
        /// </summary>
        public bool IsDisabled => _modifiers.BasicTraitsDisabled;
    }
}

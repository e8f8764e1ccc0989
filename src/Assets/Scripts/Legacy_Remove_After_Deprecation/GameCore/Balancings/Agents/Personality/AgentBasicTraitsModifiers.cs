/*
 * Holds one AgentBasicTraitModifiers per basic trait, each built with its own trait type. It also
 * holds a modifiable flag that turns basic traits off as a whole. Get resolves a trait type to its
 * object by delegating to an extension method on the enum. The named properties give the same
 * objects directly.
 */
using System;
using RALVALOR.Core.Balancings.Attributes;
using RALVALOR.Core.Attributes;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Models.Agents;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Agents.Personality
{
    [Serializable]
    public class AgentBasicTraitsModifiers
    {
        /// <summary>
        /// Base value of the BasicTraitsDisabled flag before modifications.
        /// </summary>
        [Header("General")]
        [SerializeField]
        private bool basicTraitsDisabled;

        [Header("Basic Traits")]
        [SerializeField]
        private AgentBasicTraitModifiers agreeableness = new AgentBasicTraitModifiers(BasicTraitType.Agreeableness);

        [SerializeField]
        private AgentBasicTraitModifiers conscientiousness = new AgentBasicTraitModifiers(BasicTraitType.Conscientiousness);

        [SerializeField]
        private AgentBasicTraitModifiers extraversion = new AgentBasicTraitModifiers(BasicTraitType.Extraversion);

        [SerializeField]
        private AgentBasicTraitModifiers neuroticism = new AgentBasicTraitModifiers(BasicTraitType.Neuroticism);

        [SerializeField]
        private AgentBasicTraitModifiers opennessToExperience = new AgentBasicTraitModifiers(BasicTraitType.OpennessToExperience);

        /// <summary>
        /// The lookup lives in GetModifiers on BasicTraitType, which receives this object, so
        /// supporting a new trait means changing that method as well as adding a field here.
        /// </summary>
        public AgentBasicTraitModifiers Get(BasicTraitType type) => type.GetModifiers(this);
        
        /// <summary>
        /// Keyed by the BasicTraitsDisabled attribute type and not by any trait, so it covers all
        /// five traits together.
        /// </summary>
        public IBoolModifications BasicTraitsDisabledModifications = new BoolModifications<AgentBasicTraitsModifiers>(
            AgentAttributeType.BasicTraitsDisabled,
            nameof(BasicTraitsDisabled),
            m => m.BasicTraitsDisabled);

        [Enabling(ModificationEffectTrend.Neutral)]
        public bool BasicTraitsDisabled => BasicTraitsDisabledModifications.Calculate(basicTraitsDisabled);

        public AgentBasicTraitModifiers Agreeableness => agreeableness;
        public AgentBasicTraitModifiers Conscientiousness => conscientiousness;
        public AgentBasicTraitModifiers Extraversion => extraversion;
        public AgentBasicTraitModifiers Neuroticism => neuroticism;
        public AgentBasicTraitModifiers OpennessToExperience => opennessToExperience;
    }
}

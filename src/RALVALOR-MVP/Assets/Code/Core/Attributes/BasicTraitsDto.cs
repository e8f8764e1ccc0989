/*
 * Serializable record of the five trait integers, for Unity serialization. Values are set once
 * through the constructor and exposed through read-only properties.
 */
namespace RALVALOR.Core.Attributes
{
    using System;
    using UnityEngine;

    [Serializable]
    public class BasicTraitsDto
    {
        /// <summary>
        /// Argument order matches the BasicTraits constructor and the order ToDto passes values in.
        /// </summary>
        public BasicTraitsDto(
            int agreeableness,
            int opennessToExperience,
            int conscientiousness,
            int extraversion,
            int neuroticism)
        {
            this.agreeableness = agreeableness;
            this.opennessToExperience = opennessToExperience;
            this.conscientiousness = conscientiousness;
            this.extraversion = extraversion;
            this.neuroticism = neuroticism;
        }

        public int Agreeableness
        {
            get => agreeableness;
        }

        public int OpennessToExperience
        {
            get => opennessToExperience;
        }

        public int Conscientiousness
        {
            get => conscientiousness;
        }

        public int Extraversion
        {
            get => extraversion;
        }

        public int Neuroticism
        {
            get => neuroticism;
        }

        #region Serialization

        /// <summary>
        /// Unity serializes these private fields by name. Renaming one loses that trait's value in
        /// existing data, and since the properties only read them, they can be set only here or by
        /// deserialization.
        /// </summary>
        [SerializeField]
        private int agreeableness;

        [SerializeField]
        private int opennessToExperience;

        [SerializeField]
        private int conscientiousness;

        [SerializeField]
        private int extraversion;

        [SerializeField]
        private int neuroticism;
        #endregion
    }
}

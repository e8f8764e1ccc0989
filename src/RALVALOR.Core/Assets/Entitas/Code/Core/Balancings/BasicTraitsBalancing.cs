/*
 * Holds five editable probability tables, one per personality trait, as result/probability pairs
 * that Unity can serialize. Each is exposed as a dictionary keyed by result. Every property read
 * builds a new dictionary from the current list, grouping entries by result and throwing if a
 * result appears more than once. The probabilities are neither checked nor normalized to sum to
 * one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace RALVALOR.Core.Balancings
{
    [Serializable]
    public class BasicTraitsBalancing
    {
        [SerializeField] private List<IntFloatTuple> agreeablenessDistribution = NewDefault();
        [SerializeField] private List<IntFloatTuple> opennessToExperienceDistribution = NewDefault();
        [SerializeField] private List<IntFloatTuple> conscientiousnessDistribution = NewDefault();
        [SerializeField] private List<IntFloatTuple> extraversionDistribution = NewDefault();
        [SerializeField] private List<IntFloatTuple> neuroticismDistribution = NewDefault();

        public IDictionary<int, float> AgreeablenessDistribution => ToDictionary(agreeablenessDistribution);
        public IDictionary<int, float> OpennessToExperienceDistribution => ToDictionary(opennessToExperienceDistribution);
        public IDictionary<int, float> ConscientiousnessDistribution => ToDictionary(conscientiousnessDistribution);
        public IDictionary<int, float> ExtraversionDistribution => ToDictionary(extraversionDistribution);
        public IDictionary<int, float> NeuroticismDistribution => ToDictionary(neuroticismDistribution);

        /// <summary>
        /// Default table with a single entry, result 0 at probability 1.0; the constructor takes
        /// the probability first. Each field calls this separately, so every trait gets its own
        /// list.
        /// </summary>
        private static List<IntFloatTuple> NewDefault()
        {
            return new List<IntFloatTuple>
            {
                new IntFloatTuple(1.0f, 0)
            };
        }

        /// <summary>
        /// Example: entries (0.25, 1) and (0.75, 2) become {1: 0.25, 2: 0.75}, while two entries
        /// with result 1 throw even if their probabilities match. An empty list yields an empty
        /// dictionary.
        /// </summary>
        private static IDictionary<int, float> ToDictionary(IEnumerable<IntFloatTuple> values)
        {
            return values.GroupBy(value => value.result).ToDictionary(value => value.Key, value => {
                if (value.Count() != 1) {
                    throw new InvalidOperationException($"The result {value.Key} is contained more than once");
                }
                return value.First().probability;
            });
        }

        /// <summary>
        /// Public fields so Unity serializes each pair; the field named result is the dictionary
        /// key and probability is its value.
        /// </summary>
        [Serializable]
        public class IntFloatTuple
        {
            public float probability;
            public int result;

            public IntFloatTuple() { }

            public IntFloatTuple(float probability, int result)
            {
                this.probability = probability;
                this.result = result;
            }
        }
    }
}

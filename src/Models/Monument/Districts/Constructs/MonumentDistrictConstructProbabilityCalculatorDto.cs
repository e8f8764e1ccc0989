/*
 * Unity-serializable save form of the construct category weights, wrapped in a
 * SerializableDictionary so Unity can store the map.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Persistence;
using RALVALOR.Core.Serialization.Types;
using UnityEngine;

namespace RALVALOR.Core.Models.Monument.Districts.Constructs
{
    [Serializable]
    public class MonumentDistrictConstructProbabilityCalculatorDto : IDto
    {
        [SerializeField] private SerializableDictionary<MonumentDistrictConstructShapeCategory, float> probabilities;
        
        public SerializableDictionary<MonumentDistrictConstructShapeCategory, float> Probabilities => probabilities;

        /// <summary>
        /// Parameterless constructor for the serializer.
        /// </summary>
        public MonumentDistrictConstructProbabilityCalculatorDto() {}
        
        public MonumentDistrictConstructProbabilityCalculatorDto(IDictionary<MonumentDistrictConstructShapeCategory, float> probabilities)
        {
            this.probabilities = new SerializableDictionary<MonumentDistrictConstructShapeCategory, float>(probabilities);
        }
    }
}

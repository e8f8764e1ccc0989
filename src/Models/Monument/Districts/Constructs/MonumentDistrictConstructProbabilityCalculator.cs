/*
 * Picks the shape category for the next construct so that categories not picked for a while become
 * more likely. Each category has a weight starting at its base probability from the district
 * balancing; each draw resets the drawn category to its base and raises every other category by
 * its configured increase. The weights can be restored from a saved dto instead of being
 * initialized.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Balancings.Monument.Districts;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.Randomness;
using UnityEngine;

namespace RALVALOR.Core.Models.Monument.Districts.Constructs
{
    public class MonumentDistrictConstructProbabilityCalculator
    {
        private readonly IMonumentDistrictBalancing _balancing;
        /// <summary>
        /// The loading constructor replaces this with the dto's dictionary, so the calculator then
        /// updates that dictionary directly.
        /// </summary>
        private readonly IDictionary<MonumentDistrictConstructShapeCategory, float> _constructProbabilities = new Dictionary<MonumentDistrictConstructShapeCategory, float>();

        public MonumentDistrictConstructProbabilityCalculator(IMonumentDistrictBalancing balancing)
        {
            _balancing = balancing;
            InitializeCategoryProbabilities();
        }
        
        public MonumentDistrictConstructProbabilityCalculator(MonumentDistrictConstructProbabilityCalculatorDto dto, IMonumentDistrictBalancing balancing)
        {
            _balancing = balancing;
            _constructProbabilities = dto.Probabilities;
        }

        public MonumentDistrictConstructShapeCategory GetCategory()
        {
            // Draws a key, passing each entry's current value as the weight selector.
            var randomCategory = _constructProbabilities.TakeRandomOne(kvp => kvp.Value).Key;
            ResetProbabilityForCategory(randomCategory);
            // Example with base 1 and increase 0.5 for three categories: drawing Small leaves
            // Small at 1 and raises the other two to 1.5. The keys are collected into a list first
            // so the dictionary is not written while it is being enumerated.
            _constructProbabilities.Where(kvp => kvp.Key != randomCategory).Select(kvp => kvp.Key).ToList().ForEach(IncreaseProbabilityForCategory);
            
            return randomCategory;
        }

        public MonumentDistrictConstructProbabilityCalculatorDto ToDto() => new(_constructProbabilities);
        
        private void IncreaseProbabilityForCategory(MonumentDistrictConstructShapeCategory category)
        {
            _constructProbabilities[category] += _balancing.GetConstructProbabilityIncrease(category);
        }

        private void ResetProbabilityForCategory(MonumentDistrictConstructShapeCategory category)
        {
            _constructProbabilities[category] = _balancing.GetConstructBaseProbability(category);
        }
        
        private void InitializeCategoryProbabilities()
        {
            Util.Enums.GetValues<MonumentDistrictConstructShapeCategory>().ForEach(category =>
            {
                _constructProbabilities.Add(category, _balancing.GetConstructBaseProbability(category));
            });
        }
    }
}

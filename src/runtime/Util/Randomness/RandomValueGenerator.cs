using System.Collections.Generic;

namespace RALVALOR.Core.Util.Randomness
{
    // Draws values by a distribution of value -> probability (weights need not add up to 1).
    public class RandomValueGenerator<T>
    {
        private readonly IDictionary<T, float> _distribution;

        public RandomValueGenerator(IDictionary<T, float> distribution)
        {
            _distribution = distribution;
        }

        public T Generate() => _distribution.TakeRandomOne(pair => pair.Value).Key;
    }
}

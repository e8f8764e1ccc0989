/*
 * One weighted entry for GetSelection: a decoration type and its relative weight.
 */
using System;
using UnityEngine;

namespace RALVALOR.Core.Models.TileDecorations
{
    [Serializable]
    public class WeightedDecorationOption
    {
        [SerializeField]
        private DecorationType type;

        /// <summary>
        /// The weights are relative and need not add up to 100. GetSelection draws against their
        /// sum, so percents of 20 and 60 give chances of 25% and 75%.
        /// </summary>
        [Range(1, 100)]
        [SerializeField]
        private float percent = 1f;

        public WeightedDecorationOption()
        {
        }

        public WeightedDecorationOption(DecorationType type, float percent)
        {
            this.type = type;
            this.percent = percent;
        }

        public DecorationType Type => type;

        public float Weight => percent;
    }
}

/*
 * Editor settings for decorating one tile type in one biome and style: bonus radius, fill
 * fraction, neighbour spacing, underwater tint and a weighted list of decoration types.
 * GetSelection picks a type by weight and, if variation is on, avoids types already picked until
 * all have been used. That history is instance state, so it carries over between calls and between
 * groups that share this object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NaughtyAttributes;
using UnityEngine;
using Random = UnityEngine.Random;

namespace RALVALOR.Core.Models.TileDecorations
{
    [Serializable]
    public class TileTypeDecorationGraphicsSettings
    {
        [Tooltip("The radius outside of the tile that is eligible to get decorations.")]
        [SerializeField]
        private int bonusRadius;

        [ShowIf(nameof(BonusRadiusNotZero))]
        [AllowNesting]
        [Tooltip("Should the decoration only be placed in the bonus radius.")]
        [SerializeField]
        private bool onlyUseBonusRadius;

        [Tooltip("Should the decoration not be placed if there is a decoration of the same type on a neighbouring tile.")]
        [SerializeField]
        private bool ignoreNeighbourDecorations;

        [Tooltip("Will try to not place a decoration that has already been placed. If there are no more new decorations, it will repeat.")]
        [SerializeField]
        private bool attemptEnsureVariation;

        private bool BonusRadiusNotZero => bonusRadius > 0;

        [Range(0.001f, 1f)]
        [Tooltip("How big fraction of all tiles should be decorated. Can be seen as a % of all tiles of this type.")]
        [SerializeField]
        private float frequency = 0.1f;

        [Tooltip("The color tint to apply to the decoration when the tile is underwater.")]
        [SerializeField]
        private Color underwaterDecorationColorTint = Color.blue;

        [SerializeField]
        private List<WeightedDecorationOption> decorations = new();

        /// <summary>
        /// Types picked since the last reset; this field has no SerializeField, so it is not saved
        /// with the asset.
        /// </summary>
        private List<DecorationType> _usedDecorations = new();

        public TileTypeDecorationGraphicsSettings()
        {
        }

        public TileTypeDecorationGraphicsSettings(float frequency, List<WeightedDecorationOption> decorations)
        {
            this.frequency = frequency;
            this.decorations = decorations;
        }

        public float Frequency => frequency;

        public int BonusRadius => bonusRadius;

        public bool OnlyUseBonusRadius => onlyUseBonusRadius;

        public bool IgnoreNeighbourDecorations => ignoreNeighbourDecorations;

        public Color UnderwaterDecorationColorTint => underwaterDecorationColorTint;

        public DecorationType GetSelection()
        {
            // The history is cleared once its length matches the number of options.
            if (_usedDecorations.Count == decorations.Count)
            {
                _usedDecorations.Clear();
            }

            // With variation on, only options not yet picked are drawn from; otherwise every
            // option is.
            var decorationOptions = attemptEnsureVariation ? decorations.Where(decoration => !_usedDecorations.Contains(decoration.Type)).ToList() : decorations;
            var totalWeight = decorationOptions.Sum(o => o.Weight);

            // For weights 30 and 70 and a draw of 45, the first subtraction leaves 15 and the
            // second leaves -55, so the second option is returned.
            var value = Random.Range(0, totalWeight);

            foreach (var weightedDecorationOption in decorationOptions)
            {
                value -= weightedDecorationOption.Weight;
                if (value <= 0)
                {
                    _usedDecorations.Add(weightedDecorationOption.Type);
                    return weightedDecorationOption.Type;
                }
            }

            // Reached only when no option brings the value to zero or below, such as with an empty
            // option list; it returns the last configured type.
            return decorations[^1].Type;
        }
    }
}

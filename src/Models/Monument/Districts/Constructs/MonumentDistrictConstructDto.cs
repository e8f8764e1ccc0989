/*
 * Unity-serializable save form of a placed construct: its base world position as an int array, its
 * base height, its shape type and whether it is flipped.
 */
using System;
using RALVALOR.Core.Persistence;
using UnityEngine;

namespace RALVALOR.Core.Models.Monument.Districts.Constructs
{
    [Serializable]
    public class MonumentDistrictConstructDto : IDto
    {
        [SerializeField] private int[] worldPosition;
        /// <summary>
        /// Holds the construct's BaseHeight, not its total height; FromDto feeds it back in as the
        /// base height.
        /// </summary>
        [SerializeField] private int height;
        [SerializeField] private MonumentDistrictConstructShapeType shapeType;
        [SerializeField] private bool isFlipped;
        
        public int[] WorldPosition => worldPosition;
        public MonumentDistrictConstructShapeType ShapeType => shapeType;
        public int Height => height;
        public bool IsFlipped => isFlipped;

        /// <summary>
        /// Parameterless constructor for the serializer.
        /// </summary>
        public MonumentDistrictConstructDto() {}
        
        public MonumentDistrictConstructDto(int[] worldPosition, int height,  MonumentDistrictConstructShapeType shapeType, bool isFlipped)
        {
            this.worldPosition = worldPosition;
            this.shapeType = shapeType;
            this.height = height;
            this.isFlipped = isFlipped;
        }
    }
}

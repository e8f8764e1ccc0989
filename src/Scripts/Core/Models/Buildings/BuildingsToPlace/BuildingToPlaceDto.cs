/*
 * Stores the building types recorded as placed in one quadrant, keyed by the quadrant id, for the
 * persistence repository.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Persistence;
using RALVALOR.Core.Models;
using RALVALOR.Core.Models.Quadrants;
using UnityEngine;

namespace RALVALOR.Core.Models.Buildings.BuildingsToPlace
{
    [Serializable]
    public class BuildingToPlaceDto : IDto<QuadrantId>
    {
        
        [SerializeField]
        private List<BuildingType> placedTypes;

        [SerializeField]
        private QuadrantId id;

        public QuadrantId Id => id;

        public List<BuildingType> PlacedTypes => placedTypes;

        public BuildingToPlaceDto()
        {
        }

        /// <summary>
        /// Copies the given types into a new list, so later changes to the source set do not alter
        /// the dto.
        /// </summary>
        public BuildingToPlaceDto(QuadrantId id, IEnumerable<BuildingType> placedTypes)
        {
            this.id = id;
            this.placedTypes = new List<BuildingType>(placedTypes);
        }
    }
}

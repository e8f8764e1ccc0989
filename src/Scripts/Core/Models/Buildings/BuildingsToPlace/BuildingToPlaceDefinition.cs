/*
 * Serialized balancing data for one building type's placement rules, read by BuildingToPlace
 * through read-only properties.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Models.Acts;
using UnityEngine;

namespace RALVALOR.Core.Models.Buildings.BuildingsToPlace
{
    [Serializable]
    public class BuildingToPlaceDefinition
    {
        [SerializeField]
        private BuildingType type;

        /// <summary>
        /// ActId.One means no act gate; BuildingToPlace treats only later acts as a requirement.
        /// </summary>
        [SerializeField]
        private ActId requiresAct = ActId.One;

        /// <summary>
        /// Initialized empty so requirement counts work when nothing is set; BuildingToPlace copies
        /// these lists before trimming them.
        /// </summary>
        [SerializeField]
        private List<BuildingType> requires = new();

        [SerializeField]
        private List<BuildingType> outpostSpecificRequires = new();

        /// <summary>
        /// Zero or less means no limit; a positive value caps the placed count per quadrant.
        /// </summary>
        [SerializeField]
        private int limit;

        [SerializeField]
        private bool comingSoon;

        [SerializeField]
        private bool mustBeInOutpost;
        
        [SerializeField]
        private bool mustBePlacedInCenter;
        
        /// <summary>
        /// When set, placement waits until some outpost quadrant gets unlocked.
        /// </summary>
        [SerializeField]
        private bool outpostMustHaveBeenUnlocked;

        [SerializeField]
        private bool mustBeUnlockedViaModifier;

        public BuildingType Type => type;
        public ActId RequiresAct => requiresAct;
        public List<BuildingType> Requires => requires;
        public List<BuildingType> OutpostSpecificRequires => outpostSpecificRequires;
        public int Limit => limit;
        public bool ComingSoon => comingSoon;
        public bool MustBeInOutpost => mustBeInOutpost;
        public bool OutpostMustHaveBeenUnlocked => outpostMustHaveBeenUnlocked;
        public bool MustBePlacedInCenter => mustBePlacedInCenter;
        public bool MustBeUnlockedViaModifier => mustBeUnlockedViaModifier;
    }
}

/*
 * Stores one scaffold in serializable form: its position as an int array, its variation, and its
 * orientation as a plain int. MonumentScaffold.ToDto fills it and MonumentScaffold.FromDto reads
 * it back.
 */
using System;
using RALVALOR.Core.Persistence;
using UnityEngine;

namespace RALVALOR.Core.Models.Monument.Scaffolds {
    [Serializable]
    public class MonumentScaffoldDto : IDto{
        [SerializeField]
        private int[] position;
        
        [SerializeField]
        private MonumentScaffoldVariation variation;

        [SerializeField]
        private int orientation;
        
        public MonumentScaffoldDto(){
        }

        public MonumentScaffoldDto(int[] position, MonumentScaffoldVariation variation, int orientation) {
            this.position = position;
            this.variation = variation;
            this.orientation = orientation;
        }

        public int[] Position => position;
        
        public MonumentScaffoldVariation Variation => variation;
        
        public int Orientation => orientation;
    }
}

/*
 * Holds Carnivore's serialized progress: one flag, false by default, set once a crop farm is
 * placed.
 */
using System;
using UnityEngine;

namespace RALVALOR.Core.Achievements.Unlocking.Definitions.Carnivore
{
    [Serializable]
    public class CarnivoreStateDto
    {
        public bool CropFarmBuilt
        {
            get => cropFarmBuilt;
            set => cropFarmBuilt = value;
        }

        [SerializeField] private bool cropFarmBuilt;
    }
}

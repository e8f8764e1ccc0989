/*
 * Crop field settings, whose growth is described by a countable resource balancing block.
 */
using System;
using RALVALOR.Core.Balancings.CountableResources;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Buildings.CropField
{
    [Serializable]
    public class CropFieldBalancing : BuildingBalancing
    {
        [SerializeField] private CountableResourceBalancing growth = new ();

        public CountableResourceBalancing Growth => growth;
        
    }
}

/*
 * Beacon settings that carry a light-emission block, exposed for `IHasLightEmittingBalancing`.
 */
using System;
using RALVALOR.Core.Balancings.Buildings.Lightings;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Buildings.Beacon
{
    [Serializable]
    public class BeaconBalancing : BuildingBalancing, IHasLightEmittingBalancing
    {
        [SerializeField]
        private LightEmittingBalancing lightEmission = new LightEmittingBalancing();
        
        /// <summary>
        /// The property name differs from the field name, `lightEmission`, which is what Unity
        /// serializes.
        /// </summary>
        public LightEmittingBalancing LightEmitting => lightEmission;
    }
}

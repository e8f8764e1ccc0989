/*
 * Balancing for the outpost fire building, which meets the light-emitting balancing interface by
 * exposing its serialized light emission settings as LightEmitting.
 */
using RALVALOR.Core.Balancings.Buildings.Lightings;
using RALVALOR.Core.Models.Buildings;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Buildings.OutpostFire
{
    [System.Serializable]
    public class OutpostFireBalancing : BuildingBalancing, IHasLightEmittingBalancing
    {
        [SerializeField] private LightEmittingBalancing lightEmission = new();

        public LightEmittingBalancing LightEmitting => lightEmission;
    }
}

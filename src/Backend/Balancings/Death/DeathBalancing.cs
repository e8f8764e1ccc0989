/*
 * Groups shadow and water death balancing into one serialized object; both fields start as new
 * instances, so the getters return non-null objects on a freshly constructed instance.
 */
using System;
using RALVALOR.Core.Balancings.Death.Shadow;
using RALVALOR.Core.Balancings.Death.Water;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Death
{
    [Serializable]
    public class DeathBalancing
    {
        [SerializeField]
        private ShadowDeathBalancing shadowDeath = new ShadowDeathBalancing();
        [SerializeField]
        private WaterDeathBalancing waterDeath = new WaterDeathBalancing();

        public ShadowDeathBalancing ShadowDeath => shadowDeath;
        public WaterDeathBalancing WaterDeath => waterDeath;
    }
}

/*
 * Groups the shadow and water death modifiers; each is created by a field initializer and builds
 * its own modifications objects in property initializers.
 */
using System;
using RALVALOR.Core.Balancings.Death.Shadow;
using RALVALOR.Core.Balancings.Death.Water;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Death
{
    [Serializable]
    public class DeathModifiers
    {
        [SerializeField]
        private ShadowDeathModifiers shadowDeath = new ShadowDeathModifiers();
        [SerializeField]
        private WaterDeathModifiers waterDeath = new WaterDeathModifiers();

        public ShadowDeathModifiers ShadowDeath => shadowDeath;
        public WaterDeathModifiers WaterDeath => waterDeath;
    }
}

/*
 * Stores a torch's default light intensity and radius, both 3, as serialized fields behind
 * read-only properties.
 */
using System;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Light
{
    [Serializable]
    public class TorchBalancing
    {
        [SerializeField]
        private int lightIntensity = 3;

        [SerializeField]
        private int radius = 3;

        public int LightIntensity => lightIntensity;
        public int Radius => radius;
    }
}

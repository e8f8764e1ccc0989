/*
 * Holds the altar's build time in ticks (160 by default) and its hole radius (1 by default) as
 * serialized values with read-only accessors.
 */
using System;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Monument.Altar
{
    [Serializable]
    public class MonumentAltarBalancing
    {
        [SerializeField]
        private int buildTimeInTicks = 160;

        [SerializeField]
        private int holeRadius = 1;

        public int BuildTimeInTicks => buildTimeInTicks;
        public int HoleRadius => holeRadius;
    }
}

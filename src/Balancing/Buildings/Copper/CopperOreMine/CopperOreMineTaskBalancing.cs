/*
 * Serialized mining timings and copper quantities for the ore mine task, exposed read-only.
 */
using System;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Buildings.CopperOreMine
{
    [Serializable]
    public class CopperOreMineTaskBalancing
    {
        /// <summary>
        /// The defaults are 60 ticks per mining step and 1 copper per mining and per resource.
        /// </summary>
        [SerializeField] private int mineCopperTicks = 60;
        [SerializeField] private int numberOfCopperPerMining = 1;
        [SerializeField] private int numberOfCopperPerResource = 1;

        public int MineCopperTicks => mineCopperTicks;
        public int NumberOfCopperPerMining => numberOfCopperPerMining;
        public int NumberOfCopperPerResource => numberOfCopperPerResource;
    }
}

/*
 * Keeps the serialized animal settings: antelope stats and herd timing, each created with a
 * default instance.
 */
using System;
using RALVALOR.Core.Balancings.Animals.Antelope;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Animals
{
    [Serializable]
    public class AnimalsBalancing
    {
        [SerializeField] private AntelopeBalancing antelope = new();
        /// <summary>
        /// The herd settings use HerdBalancing, which implements IHerdBalancing.
        /// </summary>
        [SerializeField] private HerdBalancing antelopeHerd = new();
        public AntelopeBalancing Antelope => antelope;
        public HerdBalancing AntelopeHerd => antelopeHerd;
    }
}

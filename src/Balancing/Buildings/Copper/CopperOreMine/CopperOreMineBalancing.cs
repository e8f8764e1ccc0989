/*
 * Copper ore mine settings: building balancing plus a serialized mining task block.
 */
using System;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Buildings.CopperOreMine
{
    [Serializable]
    public class CopperOreMineBalancing : BuildingBalancing
    {
        [SerializeField] private CopperOreMineTaskBalancing task = new CopperOreMineTaskBalancing();

        public CopperOreMineTaskBalancing Task => task;
    }
}

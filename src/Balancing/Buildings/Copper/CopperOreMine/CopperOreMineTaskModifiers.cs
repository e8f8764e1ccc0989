/*
 * Task modifier set bound to `BuildingType.CopperOreMine` through the base constructor.
 */
using System;
using RALVALOR.Core.Models.Buildings;

namespace RALVALOR.Core.Balancings.Buildings.CopperOreMine
{
    [Serializable]
    public class CopperOreMineTaskModifiers : TaskModifiers
    {
        public CopperOreMineTaskModifiers() : base(BuildingType.CopperOreMine)
        {
        }
    }
}

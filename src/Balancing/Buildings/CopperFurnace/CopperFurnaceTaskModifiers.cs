/*
 * Task modifier set bound to `BuildingType.CopperFurnace`.
 */
using System;
using RALVALOR.Core.Models.Buildings;

namespace RALVALOR.Core.Balancings.Buildings.CopperFurnace
{
    [Serializable]
    public class CopperFurnaceTaskModifiers : TaskModifiers
    {
        public CopperFurnaceTaskModifiers() : base(BuildingType.CopperFurnace)
        {
        }
    }
    
}

/*
 * Lumber camp task modifiers, adding nothing beyond tagging the LumberCamp building type.
 */
using System;
using RALVALOR.Core.Models.Buildings;

namespace RALVALOR.Core.Balancings.Buildings.LumberCamp;

[Serializable]
public class LumberCampTaskModifiers : TaskModifiers
{
    public LumberCampTaskModifiers() : base(BuildingType.LumberCamp)
    {
    }
}

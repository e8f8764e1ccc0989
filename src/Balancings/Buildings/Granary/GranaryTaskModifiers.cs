/*
 * Task modifiers for the granary, adding nothing beyond tagging the Granary building type.
 */
using System;
using RALVALOR.Core.Models.Buildings;

namespace RALVALOR.Core.Balancings.Buildings.Granary;

[Serializable]
public class GranaryTaskModifiers : TaskModifiers
{
    public GranaryTaskModifiers() : base(BuildingType.Granary)
    {
    }
}

/*
 * Light modifiers scoped to the LightBuildings category via the parameterless base constructor.
 */
using System;

namespace RALVALOR.Core.Balancings.Buildings.Lightings;

[Serializable]
public class AllBuildingsLightEmittingModifiers : LightEmittingModifiers
{
    public AllBuildingsLightEmittingModifiers()
    {
    }
}

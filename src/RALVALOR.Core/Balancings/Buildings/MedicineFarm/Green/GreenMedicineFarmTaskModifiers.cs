/*
 * Green medicine farm task modifiers; they add nothing beyond tagging the GreenMedicineFarm
 * building type.
 */
using System;
using RALVALOR.Core.Models.Buildings;

namespace RALVALOR.Core.Balancings.Buildings.MedicineFarm.Green;

[Serializable]
public class GreenMedicineFarmTaskModifiers : TaskModifiers
{
    public GreenMedicineFarmTaskModifiers() : base(BuildingType.GreenMedicineFarm)
    {
    }
}

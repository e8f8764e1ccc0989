/*
 * Yellow medicine farm task modifiers; they add nothing beyond tagging the YellowMedicineFarm
 * building type.
 */
using System;
using RALVALOR.Core.Models.Buildings;

namespace RALVALOR.Core.Balancings.Buildings.MedicineFarm.Yellow;

[Serializable]
public class YellowMedicineFarmTaskModifiers : TaskModifiers
{
    public YellowMedicineFarmTaskModifiers() : base(BuildingType.YellowMedicineFarm)
    {
    }
}

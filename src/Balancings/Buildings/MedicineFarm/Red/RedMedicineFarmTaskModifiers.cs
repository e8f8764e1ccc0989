/*
 * Red medicine farm task modifiers; they add nothing beyond tagging the RedMedicineFarm building
 * type.
 */
using System;
using RALVALOR.Core.Models.Buildings;

namespace RALVALOR.Core.Balancings.Buildings.MedicineFarm.Red;

[Serializable]
public class RedMedicineFarmTaskModifiers : TaskModifiers
{
    public RedMedicineFarmTaskModifiers() : base(BuildingType.RedMedicineFarm)
    {
    }
}

/*
 * Yellow medicine farm modifiers: tags the shared building modifiers with the YellowMedicineFarm
 * type and nests task modifiers created inline with that same type.
 */
using System;
using RALVALOR.Core.Models.Buildings;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Buildings.MedicineFarm.Yellow;

[Serializable]
public class YellowMedicineFarmModifiers : BuildingModifiers
{
    [SerializeField]
    private YellowMedicineFarmTaskModifiers task = new YellowMedicineFarmTaskModifiers();

    public YellowMedicineFarmModifiers() : base(BuildingType.YellowMedicineFarm)
    {
    }

    public YellowMedicineFarmTaskModifiers Task => task;
}

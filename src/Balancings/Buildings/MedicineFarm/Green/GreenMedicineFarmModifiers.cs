/*
 * Green medicine farm modifiers: tags the shared building modifiers with the GreenMedicineFarm
 * type and nests task modifiers created with that same type.
 */
using System;
using RALVALOR.Core.Models.Buildings;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Buildings.MedicineFarm.Green;

[Serializable]
public class GreenMedicineFarmModifiers : BuildingModifiers
{
    [SerializeField]
    private GreenMedicineFarmTaskModifiers task = new GreenMedicineFarmTaskModifiers();

    public GreenMedicineFarmModifiers() : base(BuildingType.GreenMedicineFarm)
    {
    }

    public GreenMedicineFarmTaskModifiers Task => task;
}

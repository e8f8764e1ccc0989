/*
 * Red medicine farm modifiers: tags the shared building modifiers with the RedMedicineFarm type
 * and nests task modifiers created with that same type.
 */
using System;
using RALVALOR.Core.Models.Buildings;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Buildings.MedicineFarm.Red;

[Serializable]
public class RedMedicineFarmModifiers : BuildingModifiers
{
    [SerializeField]
    private RedMedicineFarmTaskModifiers task = new RedMedicineFarmTaskModifiers();

    public RedMedicineFarmModifiers() : base(BuildingType.RedMedicineFarm)
    {
    }

    public RedMedicineFarmTaskModifiers Task => task;
}

/*
 * Granary modifiers: tags the shared building modifiers with the Granary building type and nests
 * task modifiers, created inline with the same type, that add no values of their own.
 */
using System;
using System.Linq.Expressions;
using RALVALOR.Core.Balancings.Attributes;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Modifications.Modifiers;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Buildings.Granary;

[Serializable]
public class GranaryModifiers : BuildingModifiers
{
    [SerializeField]
    private GranaryTaskModifiers task = new GranaryTaskModifiers();

    public GranaryModifiers() : base(BuildingType.Granary)
    {
    }

    public GranaryTaskModifiers Task => task;
}

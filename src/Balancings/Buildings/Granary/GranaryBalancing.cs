/*
 * Granary balancing: the shared building data plus a task section whose type declares no fields.
 */
using System;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Buildings.Granary;

[Serializable]
public class GranaryBalancing : BuildingBalancing
{
    [SerializeField]
    private GranaryTaskBalancing task = new GranaryTaskBalancing();

    public GranaryTaskBalancing Task => task;
}

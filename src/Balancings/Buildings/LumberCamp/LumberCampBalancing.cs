/*
 * Lumber camp balancing: the shared building data plus a serialized task section created with
 * default timings.
 */
using System;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Buildings.LumberCamp;

[Serializable]
public class LumberCampBalancing : BuildingBalancing
{
    [SerializeField]
    private LumberCampTaskBalancing task = new LumberCampTaskBalancing();

    public LumberCampTaskBalancing Task => task;
}

/*
 * Excavation building balancing: the shared building data plus a serialized task section, created
 * with defaults.
 */
using System;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Buildings.Excavation;

[Serializable]
public class ExcavationBalancing : BuildingBalancing
{
    [SerializeField]
    private ExcavationTaskBalancing task = new ExcavationTaskBalancing();

    public ExcavationTaskBalancing Task => task;
}

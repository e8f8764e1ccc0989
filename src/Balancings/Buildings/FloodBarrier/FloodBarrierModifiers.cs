/*
 * Flood barrier modifiers add no values of their own; the constructor only tags the shared
 * building modifiers with the FloodBarrier building type.
 */
using System;
using System.Linq.Expressions;
using RALVALOR.Core.Balancings.Attributes;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Modifications.Modifiers;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Buildings.FloodBarrier
{
    [Serializable]
    public class FloodBarrierModifiers : BuildingModifiers
    {
        public FloodBarrierModifiers() : base(BuildingType.FloodBarrier)
        {
        }
    }
}

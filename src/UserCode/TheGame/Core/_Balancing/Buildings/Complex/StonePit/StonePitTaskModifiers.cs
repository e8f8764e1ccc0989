/*
 * Stone pit task modifiers that add nothing to TaskModifiers beyond binding its modification sets
 * and torch to BuildingType.StonePit.
 */
using UnityEngine;

using RALVALOR.Core.Modifications;
using RALVALOR.Core.Modifications.Modifiers;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Balancings.Attributes;

namespace RALVALOR.Core.Balancings.Buildings.StonePit
{
    [System.Serializable]
    public class StonePitTaskModifiers : TaskModifiers
    {
        public StonePitTaskModifiers() : base(BuildingType.StonePit) { }
    }
}

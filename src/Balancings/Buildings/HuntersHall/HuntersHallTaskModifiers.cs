/*
 * Ties a serializable TaskModifiers subclass to the hunters hall by passing
 * BuildingType.HuntersHall to the base constructor.
 */
using System;
using RALVALOR.Core.Models.Buildings;

namespace RALVALOR.Core.Balancings.Buildings.HuntersHall;

[Serializable]
public class HuntersHallTaskModifiers : TaskModifiers
{
    public HuntersHallTaskModifiers() : base(BuildingType.HuntersHall)
    {
    }
}

/*
 * Chooses an agent's walk animation from what it carries on its shoulder.
 */
using System;

namespace RALVALOR.Core.Models.Agents.Equipment
{
    public static class ShoulderEquipmentExtensions
    {
        public static AgentAnimation GetWalkAnimation(this ShoulderEquipment shoulderEquipment)
        {
            // LogOfWood and Wood use the large variant, Meat and Crop the small one; any unlisted
            // value throws ArgumentOutOfRangeException, so each new ShoulderEquipment member needs
            // a case here.
            return shoulderEquipment switch
            {
                ShoulderEquipment.None => AgentAnimation.Walk,
                ShoulderEquipment.LogOfWood => AgentAnimation.WalkWithLargeShoulderEquipment,
                ShoulderEquipment.Wood => AgentAnimation.WalkWithLargeShoulderEquipment,
                ShoulderEquipment.Meat => AgentAnimation.WalkWithSmallShoulderEquipment,
                ShoulderEquipment.Crop => AgentAnimation.WalkWithSmallShoulderEquipment,
                _ => throw new ArgumentOutOfRangeException(nameof(shoulderEquipment), shoulderEquipment, null)
            };
        }
    }
}

/*
 * Picks the walk animation an agent plays from what it carries in front. An empty front (None)
 * gives the plain Walk, and every carried item listed gives the shared WalkWithFrontEquipment
 * animation.
 */
using System;

namespace RALVALOR.Core.Models.Agents.Equipment
{
    public static class FrontEquipmentExtensions
    {
        public static AgentAnimation GetWalkAnimation(this FrontEquipment shoulderEquipment)
        {
            // Any FrontEquipment value not listed here falls to the discard arm and throws
            // ArgumentOutOfRangeException. A new enum member therefore has to be added to this
            // switch before an agent carrying it can walk.
            return shoulderEquipment switch
            {
                FrontEquipment.None => AgentAnimation.Walk,
                FrontEquipment.Stone => AgentAnimation.WalkWithFrontEquipment,
                FrontEquipment.Food => AgentAnimation.WalkWithFrontEquipment,
                FrontEquipment.Toads => AgentAnimation.WalkWithFrontEquipment,
                FrontEquipment.Mushrooms => AgentAnimation.WalkWithFrontEquipment,
                FrontEquipment.Poppies => AgentAnimation.WalkWithFrontEquipment,
                FrontEquipment.GreenMedicine => AgentAnimation.WalkWithFrontEquipment,
                FrontEquipment.YellowMedicine => AgentAnimation.WalkWithFrontEquipment,
                FrontEquipment.RedMedicine => AgentAnimation.WalkWithFrontEquipment,
                FrontEquipment.Grain => AgentAnimation.WalkWithFrontEquipment,
                FrontEquipment.CopperOre => AgentAnimation.WalkWithFrontEquipment,
                FrontEquipment.Copper => AgentAnimation.WalkWithFrontEquipment,
                FrontEquipment.Relic => AgentAnimation.WalkWithFrontEquipment,
                _ => throw new ArgumentOutOfRangeException(nameof(shoulderEquipment), shoulderEquipment, null)
            };
        }
    }
}

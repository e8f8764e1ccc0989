/*
 * Animations an agent can play: walk variants first, then idle, standing, work and other poses.
 * The values are explicit and not in declaration order; they cover 0 to 23 with no repeats, so a
 * new animation takes 24 wherever it is declared.
 */
namespace RALVALOR.Core.Models.Agents
{
    public enum AgentAnimation
    {
        Walk = 0,
        WalkWithSmallShoulderEquipment = 10,
        WalkWithLargeShoulderEquipment = 1,
        WalkWithFrontEquipment = 6,
        WalkWithLongRightHandEquipment = 21,
        
        Idle = 2,
        IdleShaman = 15,
        Stand = 3,
        StandWithFrontEquipment = 23,
        GroundWork = 4,
        Ritual = 5,
        RitualShaman = 14,
        Mining = 7,
        Stabbing = 8,
        Stalking = 9,
        Farming = 11,
        MedicineFarming = 12,
        Swimming = 13,
        Argue = 18,
        Punishing = 16,
        Running = 17,
        ChopTree = 19,
        Exploring = 20,
        StayingScared = 22,
    }
}

/*
 * Identifies which animal attribute a modifier targets; respawn time is its only member.
 */
namespace RALVALOR.Core.Modifications.Modifiers
{
    public enum AnimalAttributeModifierId
    {
        RespawnTime
    }
}

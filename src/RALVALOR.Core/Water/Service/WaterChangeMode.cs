/*
 * The reason water levels changed: raised, lowered or set up initially. The water service's level
 * event passes it.
 */
namespace RALVALOR.Core.Models.Water
{
    public enum WaterChangeMode
    {
        Raise,
        Lower,
        Initialize
    }
}

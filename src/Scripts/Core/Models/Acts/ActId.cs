/*
 * Five acts, given the explicit values one to five.
 */
namespace RALVALOR.Core.Models.Acts
{
    public enum ActId
    {
        One = 1,
        Two = 2,
        Three = 3,
        Four = 4,
        Five = 5
    }
}

/*
 * Names the three kinds of modification effect: additive, multiplicative and enabling.
 */
namespace RALVALOR.Core.Modifications
{
    public enum ModificationEffectType
    {
        Additive,
        Multiplicative,
        Enabling,
    }
}

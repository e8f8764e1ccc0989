/*
 * Exposes a tribe's panic state through a single getter with no setter.
 */
namespace RALVALOR.Core.Models.Tribe.Panic
{
    public interface ITribePanicService
    {
        ITribePanic Panic { get; }
    }
}

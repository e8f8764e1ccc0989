/*
 * Exposes a tribe's fear state through a single read-only property.
 */
namespace RALVALOR.Core.Models.Tribe.Fear
{
    public interface ITribeFearService
    {
        ITribeFear Fear { get; }
    }
}

/*
 * Exposes a tribe's discontent state through a single read-only property.
 */
namespace RALVALOR.Core.Models.Tribe.Discontent
{
    public interface ITribeDiscontentService
    {
        ITribeDiscontent Discontent { get; }
    }
}

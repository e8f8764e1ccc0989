/*
 * The tag values a taggable can hold; Selected is zero and therefore the default.
 */
namespace RALVALOR.Core.Models
{
    public enum Tag
    {
        Selected,
        Marked
    }
}

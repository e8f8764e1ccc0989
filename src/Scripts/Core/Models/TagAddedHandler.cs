/*
 * A handler type that receives the single tag just added.
 */
namespace RALVALOR.Core.Models
{
    public delegate void TagAddedHandler(Tag tag);
}

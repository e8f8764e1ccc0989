/*
 * Receives the previous and the current selection; it is contravariant in T.
 */
namespace RALVALOR.Core.Models
{
    public delegate void SelectionChangedHandler<in T>(T previouslySelected, T currentSelected);
}

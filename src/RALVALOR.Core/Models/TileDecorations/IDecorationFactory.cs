/*
 * Creates a decoration; the id is optional and defaults to null.
 */
namespace RALVALOR.Core.Models.TileDecorations;

public interface IDecorationFactory
{
    IDecoration Create(DecorationType type, Position center, int? id = null);
}

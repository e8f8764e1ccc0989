/*
 * Decoration categories; Vegetation is 0 and so the default.
 */
namespace RALVALOR.Core.Models.TileDecorations;

public enum DecorationCategory
{
    Vegetation,
    ManMade,
    Stone
}

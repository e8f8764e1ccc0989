/*
 * Lists biome kinds; Fertile is 1, so a default-initialised Biome (0) matches no named member.
 */
namespace RALVALOR.Core.Models.Tiles
{
    public enum Biome
    {
        Fertile = 1,
    }
}

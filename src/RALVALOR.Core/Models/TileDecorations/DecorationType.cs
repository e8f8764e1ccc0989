/*
 * Numbers decoration types in blocks by hundreds: 1 to 6, 101 to 106, 201 to 206, 301 to 312 and
 * 401 to 405. Adding a member at the end of a block leaves every other value unchanged, because
 * each block restarts from an explicit value.
 */
namespace RALVALOR.Core.Models.TileDecorations;

public enum DecorationType
{
    // Mushrooms
    Mushrooms01 = 1,
    Mushrooms02,
    Mushrooms03,
    Mushrooms04,
    Mushrooms05,
    Mushrooms06,
    
    // Rocks
    Rock01 = 101,
    Rock02,
    Rock03,
    Rock04,
    Rock05,
    Rock06,
    
    // Reeds
    Reeds01 = 201,
    Reeds02,
    Reeds03,
    Reeds04,
    Reeds05,
    Reeds06,
    
    // Bush
    Bush01 = 301,
    Bush02,
    Bush03,
    Bush04,
    Bush05,
    Bush06,
    Bush07,
    Bush08,
    Bush09,
    Bush10,
    Bush11,
    Bush12,
    
    // Ruins
    Ruins01 = 401,
    Ruins02,
    Ruins03,
    Ruins04,
    Ruins05,
}

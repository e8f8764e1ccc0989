/*
 * Names directories by number; its single member, CheatsSaveGames, has value 0.
 */
namespace RALVALOR.Core
{
    public enum Directory
    {
        CheatsSaveGames = 0,
    }
}

/*
 * Turns a Directory value into a project-relative folder path. Only CheatsSaveGames is mapped, to
 * Assets/Configuration/Cheats/SaveGames joined with the platform's separator, and any other value
 * throws.
 */
namespace RALVALOR.Core
{
    using System;
    using System.IO;
    
    public static class DirectoryExtensions
    {
        public static string ToPath(this Directory directory)
        {
            switch (directory)
            {
                case Directory.CheatsSaveGames:
                    return Path.Combine(
                        "Assets",
                        "Configuration",
                        "Cheats",
                        "SaveGames");
                default:
                    throw new ArgumentOutOfRangeException(nameof(directory), directory, null);
            }
        }
    }
}

/*
 * Converts environments to strings and between the two environment enums: a preferences prefix,
 * the label for the extended version string, and the mapping from the editor-less serialized enum
 * to GameEnvironment.
 */
namespace RALVALOR.Core
{
    using System;
    
    public static class GameEnvironmentExtensions
    {
        /// <summary>
        /// Every environment, Production included, gets a non-empty prefix. This differs from
        /// VersionType, where FullVersion has none.
        /// </summary>
        public static string ToPlayerPrefsPrefix(this GameEnvironment environment)
        {
            switch (environment)
            {
                case GameEnvironment.Editor:
                    return "Editor-";
                case GameEnvironment.Development:
                    return "Development-";
                case GameEnvironment.Beta:
                    return "Beta-";
                case GameEnvironment.Production:
                    return "Production-";
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Production returns an empty label, so production builds show no environment text in
        /// GameSettings.ExtendedVersion.
        /// </summary>
        public static string ToStringForExtendedVersion(this GameEnvironment gameEnvironment)
        {
            switch (gameEnvironment)
            {
                case GameEnvironment.Editor:
                    return "Editor";
                case GameEnvironment.Development:
                    return "Development";
                case GameEnvironment.Beta:
                    return "Beta";
                case GameEnvironment.Production:
                    return string.Empty;
                default:
                    throw new ArgumentOutOfRangeException(nameof(gameEnvironment), gameEnvironment, null);
            }
        }

        /// <summary>
        /// GameSettings uses this outside the editor. No case here returns GameEnvironment.Editor,
        /// so a build can reach the editor block only through Application.isEditor.
        /// </summary>
        public static GameEnvironment ToGameEnvironment(this GameEnvironmentWithoutEditor environment)
        {
            switch (environment)
            {
                case GameEnvironmentWithoutEditor.Development:
                    return GameEnvironment.Development;
                case GameEnvironmentWithoutEditor.Beta:
                    return GameEnvironment.Beta;
                case GameEnvironmentWithoutEditor.Production:
                    return GameEnvironment.Production;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}

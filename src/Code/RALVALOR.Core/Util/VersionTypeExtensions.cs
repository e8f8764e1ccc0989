/*
 * Maps each VersionType to what differs between builds: the app id, whether some buttons,
 * disclaimers and confirmations appear, the labels for the extended version string and the
 * preferences prefix, and the localization keys for disclaimers and quit confirmation. The
 * switch-based methods throw ArgumentOutOfRangeException for values other than Demo, FullVersion
 * and Playtest. The key builders accept any value because they only format the enum name.
 * FullVersion is the only type with an empty label and an empty prefix.
 */
namespace RALVALOR.Core
{
    using System;
    using Localization;

    public static class VersionTypeExtensions
    {
        /// <summary>
        /// Returns the matching GameSettings constant. GameSettings.SteamAppId calls this with the
        /// current Type.
        /// </summary>
        public static uint GetSteamAppId(this VersionType versionType)
        {
            switch (versionType)
            {
                case VersionType.Demo:
                    return GameSettings.SteamDemoVersionAppId;
                case VersionType.FullVersion:
                    return GameSettings.SteamFullVersionAppId;
                case VersionType.Playtest:
                    return GameSettings.SteamPlaytestVersionAppId;
                default:
                    throw new ArgumentOutOfRangeException(nameof(versionType), versionType, null);
            }
        }
        
        /// <summary>
        /// The four Show methods share one pattern: Demo and Playtest return true and FullVersion
        /// returns false. The exception is ShowFeedbackSurveyButton, which is true only for
        /// Playtest.
        /// </summary>
        public static bool ShowWishlistFullVersionButton(this VersionType versionType)
        {
            switch (versionType)
            {
                case VersionType.Demo:
                    return true;
                case VersionType.FullVersion:
                    return false;
                case VersionType.Playtest:
                    return true;
                default:
                    throw new ArgumentOutOfRangeException(nameof(versionType), versionType, null);
            }
        }

        public static bool ShowFeedbackSurveyButton(this VersionType versionType)
        {
            switch (versionType)
            {
                case VersionType.Demo:
                    return false;
                case VersionType.FullVersion:
                    return false;
                case VersionType.Playtest:
                    return true;
                default:
                    throw new ArgumentOutOfRangeException(nameof(versionType), versionType, null);
            }
        }

        public static bool ShowResultWindowDisclaimer(this VersionType versionType)
        {
            switch (versionType)
            {
                case VersionType.Demo:
                    return true;
                case VersionType.FullVersion:
                    return false;
                case VersionType.Playtest:
                    return true;
                default:
                    throw new ArgumentOutOfRangeException(nameof(versionType), versionType, null);
            }
        }
        
        public static bool ShowQuitGameConfirmation(this VersionType versionType)
        {
            switch (versionType)
            {
                case VersionType.Demo:
                    return true;
                case VersionType.FullVersion:
                    return false;
                case VersionType.Playtest:
                    return true;
                default:
                    throw new ArgumentOutOfRangeException(nameof(versionType), versionType, null);
            }
        }

        /// <summary>
        /// FullVersion yields an empty label, so GameSettings.ExtendedVersion adds no type text for
        /// it. For example, FullVersion in Production contributes nothing before the version.
        /// </summary>
        public static string ToStringForExtendedVersion(this VersionType versionType)
        {
            switch (versionType)
            {
                case VersionType.Demo:
                    return "Demo";
                case VersionType.Playtest:
                    return "Playtest";
                case VersionType.FullVersion:
                    return string.Empty;
                default:
                    throw new ArgumentOutOfRangeException(nameof(versionType), versionType, null);
            }
        }

        /// <summary>
        /// FullVersion returns an empty prefix, so keys built with it stay unchanged. Demo and
        /// Playtest prepend "Demo-" and "Playtest-".
        /// </summary>
        public static string ToPlayerPrefsPrefix(this VersionType versionType)
        {
            switch (versionType)
            {
                case VersionType.Demo:
                    return "Demo-";
                case VersionType.FullVersion:
                    return string.Empty;
                case VersionType.Playtest:
                    return "Playtest-";
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Every key builder in this class interpolates the enum member name into the key inside
        /// the Game table. For example, VersionType.Demo gives "disclaimer.Demo.title". Renaming a
        /// member therefore changes all of its keys, and the localization entries must be renamed
        /// to match.
        /// </summary>
        public static LocaKey ToDisclaimerTitleLocaKey(this VersionType versionType)
        {
            return new LocaKey(TableReferenceId.Game, $"disclaimer.{versionType}.title");
        }
        
        public static LocaKey ToDisclaimerDescriptionLocaKey(this VersionType versionType)
        {
            return new LocaKey(TableReferenceId.Game, $"disclaimer.{versionType}.description");
        }

        public static LocaKey ToQuitConfirmationDescriptionLocaKey(this VersionType versionType)
        {
            return new LocaKey(TableReferenceId.Game, $"quitConfirmation.{versionType}.description");
        }
        
        public static LocaKey ToResultWindowDisclaimerTitleLocaKey(this VersionType versionType)
        {
            return new LocaKey(TableReferenceId.Game, $"resultWindowDisclaimer.{versionType}.title");
        }
        
        public static LocaKey ToResultWindowDisclaimerDescriptionLocaKey(this VersionType versionType)
        {
            return new LocaKey(TableReferenceId.Game, $"resultWindowDisclaimer.{versionType}.description");
        }
    }
}

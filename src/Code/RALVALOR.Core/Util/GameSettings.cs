/*
 * Central game configuration, loaded lazily: a single instance is read from the "GameSettings"
 * resource asset on first use, and static properties forward to it, so callers never hold the
 * instance themselves. The version type, build environment and base distribution platform sit at
 * top level, while four GameEnvironmentSettings blocks hold per-environment options.
 * EnvironmentSettings picks one block from the running environment, and most static flags read
 * through it. Helpers also assemble the extended version string and choose balancing values that
 * depend on version type and environment.
 */
namespace RALVALOR.Core
{
    using Balancings;
    using BuildInfo;
    using DG.Tweening;
    using Localization;
    using System;
    using System.Collections.Generic;
    using System.Text;
    using UnityEngine;
    using Util.Logging;

    /// <summary>
    /// Serializable so it can be held by the ScriptableGameSettings asset that Instance loads.
    /// </summary>
    [Serializable]
    public class GameSettings
    {
        [Header("General")]
        [SerializeField]
        private VersionType type = VersionType.FullVersion;

        /// <summary>
        /// Consulted only outside the editor, because EnvironmentFromInstance ignores it whenever
        /// Application.isEditor is true.
        /// </summary>
        [SerializeField]
        private GameEnvironmentWithoutEditor environment = GameEnvironmentWithoutEditor.Development;

        [SerializeField]
        private GameDistributionPlatform distributionPlatform;

        /// <summary>
        /// Only the block that matches EnvironmentFromInstance is read, so edits to the other three
        /// have no effect on the current run.
        /// </summary>
        [Header("Environment Settings")]
        [SerializeField]
        private GameEnvironmentSettings editor = new GameEnvironmentSettings();

        [SerializeField]
        private GameEnvironmentSettings development = new GameEnvironmentSettings();

        [SerializeField]
        private GameEnvironmentSettings beta = new GameEnvironmentSettings();

        [SerializeField]
        private GameEnvironmentSettings production = new GameEnvironmentSettings();

        [SerializeField]
        private string steamStoreLink = "https://store.steampowered.com/app/0/The_Tribe_Must_Survive/";

        [SerializeField]
        private string feedbackSurveyLink = "";

        [Header("Discord")]
        [SerializeField]
        private string discordLink = "https://discord.gg/example";

        /// <summary>
        /// Backing field for Instance. It is null until the first read, and null again after
        /// ResetState.
        /// </summary>
        private static GameSettings _instance;
        
        /// <summary>
        /// The getter is private, so outside code reaches values only through the static forwarding
        /// properties. The public setter installs an instance directly, which skips both the
        /// loading and the version and platform stamping done in the getter.
        /// </summary>
        public static GameSettings Instance
        {
            private get
            {
                // On first read, the asset is loaded from a Resources folder by the name
                // "GameSettings". Its embedded GameSettings object becomes the cached instance.
                if (_instance == null)
                {
                    _instance = Resources.Load<ScriptableGameSettings>("GameSettings").GameSettings;
                    // Version and platform are copied from Application once, at load time. Version
                    // and Platform then return these stored values, not live Application ones.
                    _instance.VersionFromInstance = Application.version;
                    _instance.PlatformFromInstance = Application.platform;
                }
                return _instance;
            }
            set => _instance = value;
        }

        /// <summary>
        /// Clears the cache, so the next access reloads the asset and stamps version and platform
        /// again.
        /// </summary>
        public static void ResetState() => _instance = null;

        /// <summary>
        /// Maps the running environment to its block on every access: Editor to editor, Development
        /// to development, Beta to beta, Production to production.
        /// </summary>
        private GameEnvironmentSettings EnvironmentSettings
        {
            get
            {
                switch (EnvironmentFromInstance)
                {
                    case GameEnvironment.Editor: return editor;
                    case GameEnvironment.Development: return development;
                    case GameEnvironment.Beta: return beta;
                    case GameEnvironment.Production: return production;
                    default: throw new System.ArgumentOutOfRangeException(nameof(environment), environment, null);
                }
            }
        }

        /// <summary>
        /// Application.isEditor takes precedence over the serialized field, so play inside the
        /// editor always uses the editor block. Builds convert the editor-less enum through
        /// ToGameEnvironment.
        /// </summary>
        public GameEnvironment EnvironmentFromInstance => Application.isEditor
                                                              ? GameEnvironment.Editor
                                                              : environment.ToGameEnvironment();

        public static string DiscordLink => Instance.discordLink;
        
        public static string SteamStoreLink => Instance.steamStoreLink;

        public static string FeedbackSurveyLink => Instance.feedbackSurveyLink;

        public static RALVALOR.Core.BuildInfo.BuildInfo BuildInfo => RALVALOR.Core.BuildInfo.BuildInfo.Instance;

        /// <summary>
        /// Joins the type label, environment label, version with commit hash, current locale and
        /// build date. The type and environment labels are empty for FullVersion and Production,
        /// and each Length check adds a separator only when something is already in the builder.
        /// For example, FullVersion in Development yields "Development" plus three spaces plus the
        /// version. Demo in Production yields "Demo", one space, nothing for the environment, then
        /// three more spaces before the version.
        /// </summary>
        public static string ExtendedVersion
        {
            get
            {
                var builder = new StringBuilder();
                builder.Append(Type.ToStringForExtendedVersion());

                if (builder.Length > 0)
                {
                    builder.Append(" ");
                }
                
                builder.Append(Environment.ToStringForExtendedVersion());

                if (builder.Length > 0)
                {
                    builder.Append("   ");
                }
                
                builder.Append(VersionWithCommitHash ?? "");
                
                // Reads the selected locale from Unity Localization. When no locale is selected,
                // the language part is left out entirely.
                var language = UnityEngine.Localization.Settings.LocalizationSettings.SelectedLocale;
                if (language != null)
                {
                    // A locale whose LocaleName contains the lowercase substring "pseudo" is
                    // reported as "pseudo". string.Contains is ordinal and case-sensitive here, so
                    // "Pseudo" would not match. Any other locale is reported by its identifier
                    // code.
                    var languageName = language.LocaleName.Contains("pseudo")
                                           ? "pseudo"
                                           : language.Identifier.Code;
                    builder.Append("   " + languageName);
                }
                
                // The build time is always appended, formatted by BuildTime with the invariant
                // culture so the month name does not follow the machine's language.
                builder.Append("   " + BuildTime);

                return builder.ToString();
            }
        }

        /// <summary>
        /// Reads Application.version live rather than the stamped VersionFromInstance. It adds the
        /// commit hash after a single space only when BuildInfo reports having one.
        /// </summary>
        private static string VersionWithCommitHash
        {
            get
            {
                var version =  Application.version;
                if (BuildInfo.HasCommitHash)
                {
                    version = version + " " + BuildInfo.CommitHash;
                }

                return version;
            }
        }

        /// <summary>
        /// "dd. MMM yy" gives a two-digit day, a dot, an abbreviated English month name and a
        /// two-digit year.
        /// </summary>
        private static string BuildTime => BuildInfo.BuildTime.ToString(
            "dd. MMM yy",
            System.Globalization.CultureInfo.InvariantCulture);

        /// <summary>
        /// Filled in by the Instance getter on first load. Both of these properties can also be
        /// assigned directly through their public setters.
        /// </summary>
        public string VersionFromInstance { get; set; }

        public RuntimePlatform PlatformFromInstance { get; set; }

        public static string Version => Instance.VersionFromInstance;

        public static RuntimePlatform Platform => Instance.PlatformFromInstance;

        public static VersionType Type => Instance.type;

        public static GameEnvironment Environment => Instance.EnvironmentFromInstance;

        /// <summary>
        /// The active environment's distributionPlatform replaces the top-level one only when that
        /// environment ticks OverrideDistributionPlatform. Otherwise, every environment shares the
        /// top-level value.
        /// </summary>
        public static GameDistributionPlatform DistributionPlatform => Instance.EnvironmentSettings.OverrideDistributionPlatform
                                                                           ? Instance.EnvironmentSettings.DistributionPlatform
                                                                           : Instance.distributionPlatform;

        public static LoggingLevel MinimumLoggingLevel => Instance.EnvironmentSettings.MinimumLoggingLevel;

        public static bool ColorizeLogging => Instance.EnvironmentSettings.ColorizeLogging;

        public static uint SteamFullVersionAppId => 0;

        public static uint SteamDemoVersionAppId => 0;

        public static uint SteamPlaytestVersionAppId => 0;

        /// <summary>
        /// Resolved through VersionType.GetSteamAppId, which returns one of the three constants
        /// above according to the current Type.
        /// </summary>
        public static uint SteamAppId => Type.GetSteamAppId();

        public static LogBehaviour DoTweenLogBehaviour => Instance.EnvironmentSettings.DoTweenLogBehaviour;

        public static bool FakeWorldEnabled => Instance.EnvironmentSettings.FakeWorldEnabled;

        public static bool AutoPlayEnabled => Instance.EnvironmentSettings.AutoPlayEnabled;

        public static bool CheatsEnabled => Instance.EnvironmentSettings.CheatsEnabled;

        public static bool PrettySaveGameFormat => Instance.EnvironmentSettings.PrettySaveGameFormat;

        public static bool ValidateLocaKeys => Instance.EnvironmentSettings.ValidateLocaKeys;

        public static bool ValidateStyleSheets => Instance.EnvironmentSettings.ValidateStyleSheets;

        public static bool SimulateSlowDevice => Instance.EnvironmentSettings.SimulateSlowDevice;

        public static bool DrawMacroTileDebugMeshes => Instance.EnvironmentSettings.DrawMacroTileDebugMeshes;

        public static bool LogMapGenerationRetries => Instance.EnvironmentSettings.LogMapGenerationRetries;

        public static bool UpdateTileNames => Instance.EnvironmentSettings.UpdateTileNames;

        public static bool DetectRaceConditions => Instance.EnvironmentSettings.DetectRaceConditions;

        public static bool ShowAgentDebugInformation => Instance.EnvironmentSettings.ShowAgentDebugInformation;

        public static bool ValidateVersionNumber => Instance.EnvironmentSettings.ValidateVersionNumber;

        public static bool LogFabricEventSending => Instance.EnvironmentSettings.LogFabricEventSending;

        public static bool AlwaysRenderUndergroundSprites => Instance.EnvironmentSettings.AlwaysRenderUndergroundSprites;

        /// <summary>
        /// Returns the active block's own list, not a copy.
        /// </summary>
        public static List<Language> SupportedLanguages => Instance.EnvironmentSettings.SupportedLanguages;

        public static bool UnityUpgradeIssuesDetectionEnabled => Instance.EnvironmentSettings.UnityUpgradeIssuesDetectionEnabled;

        public static int TargetFrameRate => Instance.EnvironmentSettings.TargetFrameRate;

        public static bool EnableStartingChoice => Instance.EnvironmentSettings.EnableStartingChoice;

        /// <summary>
        /// Chooses one of the Balancing game-over tick values by version type first and by
        /// environment second, so each pair can be tuned separately. For example, a Demo build
        /// running in the editor reads GameOverInTicksDemoEditor. An environment with no case under
        /// its type reaches a default branch that throws ArgumentOutOfRangeException.
        /// </summary>
        public static int GetGameOverInTicks(Balancing balancing)
        {
            switch (Type)
            {
                case VersionType.Demo:
                    switch (Environment)
                    {
                        case GameEnvironment.Editor:
                            return balancing.GameOverInTicksDemoEditor;
                        case GameEnvironment.Development:
                            return balancing.GameOverInTicksDemoDevelopment;
                        case GameEnvironment.Beta:
                            return balancing.GameOverInTicksDemoBeta;
                        case GameEnvironment.Production:
                            return balancing.GameOverInTicksDemoProduction;
                        default:
                            throw new System.ArgumentOutOfRangeException();
                    }
                case VersionType.FullVersion:
                    switch (Environment)
                    {
                        case GameEnvironment.Editor:
                            return balancing.GameOverInTicksEditor;
                        case GameEnvironment.Development:
                            return balancing.GameOverInTicksDevelopment;
                        case GameEnvironment.Beta:
                            return balancing.GameOverInTicksBeta;
                        case GameEnvironment.Production:
                            return balancing.GameOverInTicksProduction;
                        default:
                            throw new System.ArgumentOutOfRangeException();
                    }
                // Playtest has separate values for Editor, Development and Production.
                case VersionType.Playtest:
                    switch (Environment)
                    {
                        case GameEnvironment.Editor:
                            return balancing.GameOverInTicksPlaytestEditor;
                        case GameEnvironment.Development:
                            return balancing.GameOverInTicksPlaytestDevelopment;
                        case GameEnvironment.Production:
                            return balancing.GameOverInTicksPlaytestProduction;
                        default:
                            throw new System.ArgumentOutOfRangeException();
                    }
                default:
                    throw new ArgumentOutOfRangeException(nameof(Type), Type, null);
            }
        }

        /// <summary>
        /// Returns false only for FullVersion in Production. Every other type and environment pair
        /// handled here returns true, and unknown enum values throw.
        /// </summary>
        public static bool ShowIntroDisclaimer()
        {
            switch (Type)
            {
                case VersionType.Demo:
                    switch (Environment)
                    {
                        case GameEnvironment.Editor: return true;
                        case GameEnvironment.Development: return true;
                        case GameEnvironment.Beta: return true;
                        case GameEnvironment.Production: return true;
                        default: throw new ArgumentOutOfRangeException(nameof(environment), Environment, null);
                    }
                case VersionType.FullVersion:
                    switch (Environment)
                    {
                        case GameEnvironment.Editor: return true;
                        case GameEnvironment.Development: return true;
                        case GameEnvironment.Beta: return true;
                        case GameEnvironment.Production: return false;
                        default: throw new ArgumentOutOfRangeException(nameof(environment), Environment, null);
                    }
                case VersionType.Playtest:
                    switch (Environment)
                    {
                        case GameEnvironment.Editor: return true;
                        case GameEnvironment.Development: return true;
                        case GameEnvironment.Beta: return true;
                        case GameEnvironment.Production: return true;
                        default: throw new ArgumentOutOfRangeException(nameof(environment), Environment, null);
                    }
                default:
                    throw new ArgumentOutOfRangeException(nameof(Type), Type, null);
            }
        }

        /// <summary>
        /// Like the other flags, this is read from the active environment's block on each access.
        /// </summary>
        public static bool EnableIntroCutScene => Instance.EnvironmentSettings.EnableIntroCutScene;
    }
}

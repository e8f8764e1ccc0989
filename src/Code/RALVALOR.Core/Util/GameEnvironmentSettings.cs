/*
 * Holds one environment's block of inspector-edited options: the logging level and colouring, the
 * DOTween log behaviour, a set of debug switches, the supported languages, the target frame rate,
 * and a few gameplay and video toggles. Every field is serialized privately and exposed through a
 * read-only property, so values change only through Unity serialization or the inspector.
 * GameSettings keeps four of these blocks, one per environment, and forwards values from the block
 * that matches the running environment.
 */
namespace RALVALOR.Core
{
    using DG.Tweening;
    using Localization;
    using NaughtyAttributes;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;
    using Util;
    using Util.Logging;
    
    /// <summary>
    /// Serializable so it can be nested as a field of GameSettings and edited inside the asset that
    /// owns it.
    /// </summary>
    [System.Serializable]
    public class GameEnvironmentSettings
    {
        /// <summary>
        /// When true, GameSettings.DistributionPlatform returns distributionPlatform below instead
        /// of the top-level platform stored in GameSettings.
        /// </summary>
        [Header("General")]
        [SerializeField]
        private bool overrideDistributionPlatform;

        /// <summary>
        /// ShowIf hides this field in the inspector while the override is off. AllowNesting lets
        /// NaughtyAttributes apply that condition inside a nested serializable class.
        /// </summary>
        [ShowIf(nameof(overrideDistributionPlatform))]
        [AllowNesting]
        [SerializeField]
        private GameDistributionPlatform distributionPlatform;

        [Header("Logging")]
        [SerializeField]
        private LoggingLevel minimumLoggingLevel;

        [SerializeField]
        private bool colorizeLogging;

        [Header("DOTween")]
        [SerializeField]
        private LogBehaviour doTweenLogBehaviour;

        /// <summary>
        /// These debug switches are plain bools with no initializer, so a freshly created block has
        /// every one of them off until it is set in the inspector.
        /// </summary>
        [Header("Debug")]
        [SerializeField]
        private bool fakeWorldEnabled;

        [SerializeField]
        private bool autoPlayEnabled;

        [SerializeField]
        private bool cheatsEnabled;

        [SerializeField]
        private bool prettySaveGameFormat;

        [SerializeField]
        private bool validateLocaKeys;

        [SerializeField]
        private bool validateStyleSheets;

        [SerializeField]
        private bool simulateSlowDevice;

        [SerializeField]
        private bool drawMacroTileDebugMeshes;

        [SerializeField]
        private bool logMapGenerationRetries;

        [SerializeField]
        private bool updateTileNames;

        [SerializeField]
        private bool detectRaceConditions;

        [SerializeField]
        private bool showAgentDebugInformation;

        [SerializeField]
        private bool validateVersionNumber;
        
        [SerializeField]
        private bool logFabricEventSending;

        [SerializeField]
        private bool alwaysRenderUndergroundSprites;

        [Header("UI")]
        [SerializeField]
        private bool unityUpgradeIssuesDetectionEnabled;
        
        public bool OverrideDistributionPlatform => overrideDistributionPlatform;

        public GameDistributionPlatform DistributionPlatform => distributionPlatform;

        public LoggingLevel MinimumLoggingLevel => minimumLoggingLevel;

        public bool ColorizeLogging => colorizeLogging;

        public LogBehaviour DoTweenLogBehaviour => doTweenLogBehaviour;

        public bool FakeWorldEnabled => fakeWorldEnabled;

        public bool AutoPlayEnabled => autoPlayEnabled;

        public bool CheatsEnabled => cheatsEnabled;

        public bool PrettySaveGameFormat => prettySaveGameFormat;

        public bool ValidateLocaKeys => validateLocaKeys;

        public bool ValidateStyleSheets => validateStyleSheets;

        public bool SimulateSlowDevice => simulateSlowDevice;

        public bool DrawMacroTileDebugMeshes => drawMacroTileDebugMeshes;

        public bool LogMapGenerationRetries => logMapGenerationRetries;

        public bool UpdateTileNames => updateTileNames;

        public bool DetectRaceConditions => detectRaceConditions;

        public bool ShowAgentDebugInformation => showAgentDebugInformation;

        public bool ValidateVersionNumber => validateVersionNumber;

        public bool LogFabricEventSending => logFabricEventSending;

        public bool AlwaysRenderUndergroundSprites => alwaysRenderUndergroundSprites;

        public bool UnityUpgradeIssuesDetectionEnabled => unityUpgradeIssuesDetectionEnabled;

        /// <summary>
        /// Defaults to every Language value in enum order. The property returns this same list, not
        /// a copy, so a caller that changes it changes the settings.
        /// </summary>
        [Header("Localization")]
        [SerializeField]
        private List<Language> supportedLanguages = Enums.GetValues<Language>().ToList();

        /// <summary>
        /// The initializer only applies to newly created blocks. Once the asset is serialized, the
        /// stored value takes over.
        /// </summary>
        [Header("FPS")]
        [SerializeField]
        private int targetFrameRate = 60;

        [Header("Balancing")]
        [SerializeField]
        private bool enableStartingChoice = true;

        [Header("Video")]
        [SerializeField]
        private bool enableIntroCutScene = true;
        
        public int TargetFrameRate => targetFrameRate;

        public List<Language> SupportedLanguages => supportedLanguages;

        public bool EnableStartingChoice => enableStartingChoice;

        public bool EnableIntroCutScene => enableIntroCutScene;
    }
}

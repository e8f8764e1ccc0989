/*
 * Tracks the player's identity and playtime: a fresh session id for each launch, a user id kept
 * across launches in the preferences repository, and total playtime added up over sessions.
 * Initialize must run before SecondsSinceLaunch or TotalPlaytimeInSeconds is read, because the
 * stopwatch is created there. Dispose writes the updated total back and saves it, so only a
 * session that reaches Dispose adds its time to the stored total.
 */
using System;
using System.Diagnostics;
using RALVALOR.Core.Util;
using Zenject;

namespace RALVALOR.Core.Users
{
    public class UserService : IUserService, IInitializable, IDisposable
    {
        private readonly IPlayerPrefsRepository _playerPrefsRepository;
        private float _totalPlaytimeInSecondsInPreviousSessions;
        private Stopwatch _stopwatch;

        public string SessionId { get; private set; }
        public string UserId { get; private set; }
        /// <summary>
        /// Example: 3600 seconds stored from earlier sessions plus 120 seconds since launch gives
        /// 3720.
        /// </summary>
        public float TotalPlaytimeInSeconds => _totalPlaytimeInSecondsInPreviousSessions + SecondsSinceLaunch;
        public float SecondsSinceLaunch => (float) _stopwatch.Elapsed.TotalSeconds;

        [Inject]
        public UserService(IPlayerPrefsRepository playerPrefsRepository)
        {
            _playerPrefsRepository = playerPrefsRepository;
        }

        public void Initialize()
        {
            // The stopwatch starts first, so elapsed time counts from the start of initialization.
            InitializeRealtimeSinceStartup();
            InitializeSessionId();
            InitializeUserId();
            InitializeTotalPlaytimeInSeconds();
        }

        private void InitializeRealtimeSinceStartup()
        {
            _stopwatch = Stopwatch.StartNew();
        }

        public void Dispose()
        {
            SaveTotalPlaytimeInSeconds();
        }

        private void InitializeSessionId()
        {
            SessionId = IdGenerator.Generate();
        }
        
        private void InitializeUserId()
        {
            // On the first launch an id is generated and saved at once, so later launches reuse it
            // even if this session never reaches Dispose.
            if (_playerPrefsRepository.HasKey(PlayerPrefsKey.UserId))
            {
                UserId = _playerPrefsRepository.GetString(PlayerPrefsKey.UserId);
            }
            else
            {
                UserId = IdGenerator.Generate();
                _playerPrefsRepository.SetString(PlayerPrefsKey.UserId, UserId);
                _playerPrefsRepository.Save();
            }
        }

        private void InitializeTotalPlaytimeInSeconds()
        {
            // With no stored total, the previous-session total stays at its default of 0.
            if (_playerPrefsRepository.HasKey(PlayerPrefsKey.TotalPlaytimeInSeconds))
            {
                _totalPlaytimeInSecondsInPreviousSessions = _playerPrefsRepository.GetFloat(PlayerPrefsKey.TotalPlaytimeInSeconds);
            }
        }

        private void SaveTotalPlaytimeInSeconds()
        {
            _playerPrefsRepository.SetFloat(PlayerPrefsKey.TotalPlaytimeInSeconds, TotalPlaytimeInSeconds);
            _playerPrefsRepository.Save();
        }
    }
}

/*
 * Stores the player's autosave choice in player prefs as the enum's int under one key; every read
 * casts the stored int straight back to AutoSaveOption.
 */
using RALVALOR.Core.Users;
using Zenject;

namespace RALVALOR.Core.Persistence.Autosave
{
    public class PlayerPrefsAutoSaveOptionRepository : IAutoSaveOptionRepository
    {
        private readonly IPlayerPrefsRepository _playerPrefsRepository;

        [Inject]
        public PlayerPrefsAutoSaveOptionRepository(IPlayerPrefsRepository playerPrefsRepository)
        {
            _playerPrefsRepository = playerPrefsRepository;
        }

        public AutoSaveOption SelectedAutoSaveOption =>
            (AutoSaveOption) _playerPrefsRepository.GetInt(PlayerPrefsKey.AutoSaveOption);

        public void SetAutoSaveOption(AutoSaveOption autoSaveOption)
        {
            _playerPrefsRepository.SetInt(PlayerPrefsKey.AutoSaveOption, (int) autoSaveOption);
            // Save follows each SetInt, so every change is committed on its own rather than left
            // for a later save.
            _playerPrefsRepository.Save();
        }
    }
}

/*
 * Keys for stored player preferences, covering user id, playtime, audio, language and autosave.
 * Appending a key keeps existing numeric values, while reordering shifts them.
 */
namespace RALVALOR.Core.Users
{
    public enum PlayerPrefsKey
    {
        UserId,
        TotalPlaytimeInSeconds,
        RunCount,
        SelectedScreenResolution,
        AudioSettingsMasterVolume,
        AudioSettingsMusicVolume,
        AudioSettingsSfxVolume,
        AutoSaveOption,
        SelectedGameLanguage,
        SelectedDistributionPlatformLanguage,
        UnlockedAchievements
    }
}

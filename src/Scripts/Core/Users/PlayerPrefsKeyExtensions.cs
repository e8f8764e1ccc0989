/*
 * Reads a preference through the repository with the getter that matches each key's stored type,
 * and returns the result boxed as object. Strings cover the user id and the screen resolution,
 * floats cover the playtime and the volumes, and ints cover the run count, the auto-save option
 * and the language selections.
 */
using System;

namespace RALVALOR.Core.Users
{
    public static class PlayerPrefsKeyExtensions
    {
        public static object GetValueAsObject(this PlayerPrefsKey key, IPlayerPrefsRepository repository)
        {
            // A PlayerPrefsKey member without an arm here throws ArgumentOutOfRangeException, so
            // every new member needs an arm before GetAllValues enumerates it.
            return key switch
            {
                PlayerPrefsKey.UserId => repository.GetString(key),
                PlayerPrefsKey.TotalPlaytimeInSeconds => repository.GetFloat(key),
                PlayerPrefsKey.RunCount => repository.GetInt(key),
                PlayerPrefsKey.SelectedScreenResolution => repository.GetString(key),
                PlayerPrefsKey.AudioSettingsMasterVolume => repository.GetFloat(key),
                PlayerPrefsKey.AudioSettingsMusicVolume => repository.GetFloat(key),
                PlayerPrefsKey.AudioSettingsSfxVolume => repository.GetFloat(key),
                PlayerPrefsKey.AutoSaveOption => repository.GetInt(key),
                PlayerPrefsKey.SelectedGameLanguage => repository.GetInt(key),
                PlayerPrefsKey.SelectedDistributionPlatformLanguage => repository.GetInt(key),
                _ => throw new ArgumentOutOfRangeException(nameof(key), key, null)
            };
        }
    }
}

/*
 * Typed string, float and int access to stored preferences keyed by PlayerPrefsKey.
 * ConvertKeyToString gives each key's string form, HasKey checks for presence, and Save is a call
 * separate from the setters.
 */
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Users
{
    public interface IPlayerPrefsRepository
    {
        void Save();
        string ConvertKeyToString(PlayerPrefsKey key);
        bool HasKey(PlayerPrefsKey key);
        string GetString(PlayerPrefsKey key);
        void SetString(PlayerPrefsKey key, string value);
        float GetFloat(PlayerPrefsKey key);
        void SetFloat(PlayerPrefsKey key, float value);
        int GetInt(PlayerPrefsKey key);
        void SetInt(PlayerPrefsKey key, int value);
    }
}

/*
 * Stores preferences in Unity's PlayerPrefs under namespaced string keys. Every accessor goes
 * through ConvertKeyToString, so one enum key maps to different storage entries depending on the
 * game's version type and environment, which keeps their values apart. Save asks PlayerPrefs to
 * write pending changes.
 */
using RALVALOR.Core.Util;
using UnityEngine;

namespace RALVALOR.Core.Users
{
    public class PlayerPrefsRepository : IPlayerPrefsRepository
    {
        private const string RalvalorKeyPrefix = "RALVALOR-";
        
        public void Save()
        {
            PlayerPrefs.Save();
        }

        public string ConvertKeyToString(PlayerPrefsKey key)
        {
            // The prefix order is fixed: the constant, then the version type, the environment and
            // the snake-cased key name. Changing any part leaves values stored earlier unreachable
            // under the new key.
            string versionTypePrefix = GameSettings.Type.ToPlayerPrefsPrefix();
            string environmentPrefix = GameSettings.Environment.ToPlayerPrefsPrefix();
            return RalvalorKeyPrefix
                   + versionTypePrefix
                   + environmentPrefix
                   + key.ToSnakeCase(true);
        }

        public bool HasKey(PlayerPrefsKey key)
        {
            return PlayerPrefs.HasKey(ConvertKeyToString(key));
        }

        public string GetString(PlayerPrefsKey key)
        {
            // Unity returns an empty string, 0f or 0 for absent keys in these getters, so callers
            // use HasKey to tell absence from a stored default.
            return PlayerPrefs.GetString(ConvertKeyToString(key));
        }

        public void SetString(PlayerPrefsKey key, string value)
        {
            PlayerPrefs.SetString(ConvertKeyToString(key), value);
        }

        public float GetFloat(PlayerPrefsKey key)
        {
            return PlayerPrefs.GetFloat(ConvertKeyToString(key));
        }

        public void SetFloat(PlayerPrefsKey key, float value)
        {
            PlayerPrefs.SetFloat(ConvertKeyToString(key), value);
        }

        public int GetInt(PlayerPrefsKey key)
        {
            return PlayerPrefs.GetInt(ConvertKeyToString(key));
        }

        public void SetInt(PlayerPrefsKey key, int value)
        {
            PlayerPrefs.SetInt(ConvertKeyToString(key), value);
        }
    }
}

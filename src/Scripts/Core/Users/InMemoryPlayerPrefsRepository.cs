/*
 * Keeps player preference values in a dictionary for the lifetime of the instance, behind the same
 * repository interface as the PlayerPrefs-backed version, so nothing survives a restart. Values
 * are stored boxed as object, and each getter casts them back to the requested type.
 */
using System.Collections.Generic;

namespace RALVALOR.Core.Users
{
    public class InMemoryPlayerPrefsRepository : IPlayerPrefsRepository
    {
        /// <summary>
        /// There is one slot per key whatever its type, so a SetInt on a key that earlier held a
        /// string replaces that string.
        /// </summary>
        private readonly IDictionary<PlayerPrefsKey,object> _data = new Dictionary<PlayerPrefsKey, object>();

        public void Save()
        {
            // in-memory data does not have to be persisted
        }

        public string ConvertKeyToString(PlayerPrefsKey key)
        {
            // The enum name is used as is, with none of the prefixes the PlayerPrefs-backed
            // repository adds.
            return key.ToString();
        }

        public bool HasKey(PlayerPrefsKey key)
        {
            return _data.ContainsKey(key);
        }

        public string GetString(PlayerPrefsKey key)
        {
            if (_data.TryGetValue(key, out object value))
            {
                // The cast assumes the key was last written with SetString. A value stored by
                // SetFloat or SetInt makes it throw InvalidCastException.
                return (string) value;
            }
            // An absent key yields an empty string here, and 0 in GetFloat and GetInt.
            return string.Empty;
        }

        public void SetString(PlayerPrefsKey key, string value)
        {
            _data[key] = value;
        }

        public float GetFloat(PlayerPrefsKey key)
        {
            if (_data.TryGetValue(key, out object value))
            {
                // Unboxing needs an exact float, so an int stored under this key throws.
                return (float) value;
            }
            return 0;
        }

        public void SetFloat(PlayerPrefsKey key, float value)
        {
            _data[key] = value;
        }

        public int GetInt(PlayerPrefsKey key)
        {
            if (_data.TryGetValue(key, out object value))
            {
                return (int) value;
            }
            return 0;
        }

        public void SetInt(PlayerPrefsKey key, int value)
        {
            _data[key] = value;
        }
    }
}

/*
 * Lists every stored preference as a pair of the repository's storage key string and the value's
 * text, skipping keys that have no entry. The sequence is lazy, so the repository is read only as
 * it is enumerated.
 */
using System.Collections.Generic;
using RALVALOR.Core.Util;

namespace RALVALOR.Core.Users
{
    public static class PlayerPrefsRepositoryExtensions
    {
        public static IEnumerable<KeyValuePair<string,string>> GetAllValues(this IPlayerPrefsRepository repository)
        {
            foreach (var key in Enums.GetValues<PlayerPrefsKey>())
            {
                if (repository.HasKey(key))
                {
                    var value = key.GetValueAsObject(repository);
                    yield return new KeyValuePair<string, string>(repository.ConvertKeyToString(key), value.ToString());
                } 
            }
        }
    }
}

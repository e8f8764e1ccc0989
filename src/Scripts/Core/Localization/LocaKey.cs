/*
 * Pairs a table reference with a key string. Localizing returns the key unchanged, and formatting
 * appends the arguments after it, separated by spaces. A key counts as existing when it is neither
 * null nor empty.
 */
using System.Linq;

namespace RALVALOR.Core.Localization
{
    public readonly struct LocaKey
    {
        public LocaKey(TableReferenceId tableReferenceId, string key)
        {
            TableReferenceId = tableReferenceId;
            Key = key;
        }

        public TableReferenceId TableReferenceId { get; }

        public string Key { get; }

        // no translation tables: the text is the key itself, format arguments are appended
        public string Localize() => Key;

        public bool Exists() => !string.IsNullOrEmpty(Key);

        public string Format(object smartArg) => $"{Key} {smartArg}";

        /// <summary>
        /// With no arguments, only the key is returned. A null argument adds an empty slot, so the
        /// text keeps a trailing space.
        /// </summary>
        public string Format(params object[] smartArgs) =>
            smartArgs.Length == 0 ? Key : $"{Key} {string.Join(" ", smartArgs.Select(arg => arg?.ToString()))}";
    }
}

/*
 * Joining and conditional-format helpers that treat null, empty or whitespace text as absent.
 */
using System;
using System.Text;

namespace RALVALOR.Core.Util
{
    public static class StringExtensions
    {
        public static string JoinNonEmpty(string separator, params string[] values)
        {
            var sb = new StringBuilder();
            for (var i = 0; i < values.Length; i++)
            {
                var value = values[i];
                // Null, empty and whitespace-only values are dropped, and separators go only
                // between kept values: (", ", "a", " ", null, "b") gives "a, b".
                if (!string.IsNullOrWhiteSpace(value))
                {
                    if (sb.Length > 0)
                    {
                        sb.Append(separator);
                    }

                    sb.Append(value);
                }
            }

            return sb.ToString();
        }

        public static string AddNewLineIfNotEmpty(this string value)
        {
            // Puts "\n" in front of non-empty text; null or empty input comes back unchanged.
            return !string.IsNullOrEmpty(value) ? "\n" + value : value;
        }

        public static string WrapIfNotEmpty(this string value, Func<string, string> wrapper)
        {
            // Null or whitespace-only input returns an empty string without calling wrapper.
            return !string.IsNullOrWhiteSpace(value) ? wrapper.Invoke(value) : string.Empty;
        }
    }
}

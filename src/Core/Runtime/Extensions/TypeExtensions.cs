/*
 * Converts PascalCase names from types, enum values or strings into lowercase words joined by '-'
 * or '_'; every public method funnels into ToLowerCase.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;

namespace RALVALOR.Core.Util
{
    public static class TypeExtensions
    {
        public static string ToKebabCase(this Type type, bool splitOnDigit = true)
        {
            return type.Name.ToKebabCase(splitOnDigit);
        }

        public static string ToKebabCase(this Enum theEnum, bool splitOnDigit = true)
        {
            return theEnum.ToString().ToKebabCase(splitOnDigit);
        }

        public static string ToSnakeCase(this Enum theEnum, bool splitOnDigit = true)
        {
            return theEnum.ToString().ToSnakeCase(splitOnDigit);
        }

        public static string ToKebabCase(this string name, bool splitOnDigit = true)
        {
            return name.ToLowerCase(splitOnDigit, '-');
        }

        private static string ToSnakeCase(this string name, bool splitOnDigit)
        {
            return name.ToLowerCase(splitOnDigit, '_');
        }

        private static string ToLowerCase(this string name, bool splitOnDigit, char joiningChar)
        {
            // Null or empty input yields an empty string rather than throwing.
            if (string.IsNullOrEmpty(name))
            {
                return string.Empty;
            }

            var sb = new StringBuilder();
            // The first character is lowered without a separator, so a leading capital gives no
            // leading dash.
            sb.Append(char.ToLower(name.First(), CultureInfo.InvariantCulture));
            foreach (var c in name.Skip(1))
            {
                // && binds tighter than ||, so capitals always split and digits split only when
                // splitOnDigit is set. Each capital and each digit splits on its own: Level12
                // gives level-1-2 (level12 without digit splitting), and UIPanel gives u-i-panel.
                if (char.IsUpper(c) || char.IsDigit(c) && splitOnDigit)
                {
                    sb.Append(joiningChar);
                    sb.Append(char.ToLower(c, CultureInfo.InvariantCulture));
                }
                else
                {
                    sb.Append(c);
                }
            }

            return sb.ToString();
        }
    }
}

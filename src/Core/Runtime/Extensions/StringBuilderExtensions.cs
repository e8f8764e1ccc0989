/*
 * Newline helpers for StringBuilder that always write "\n" rather than Environment.NewLine; the
 * conditional form adds it only after existing content, so there is no leading blank line.
 */
using System.Text;

namespace RALVALOR.Core.Util
{
    public static class StringBuilderExtensions
    {
        public static void AppendNewLineIfNotEmpty(this StringBuilder stringBuilder)
        {
            if (stringBuilder.Length == 0)
            {
                return;
            }

            stringBuilder.AppendNewLine();
        }
        
        public static void AppendNewLine(this StringBuilder stringBuilder)
        {
            stringBuilder.Append("\n");
        }
    }
}

/*
 * Extension methods that append an optional value followed by a fixed CRLF line ending.
 */
using System.Text;

namespace Alnotor
{
    internal static class StringBuilderHelper
    {
        /// <summary>
        /// Fixed CRLF, whatever the platform's own newline is.
        /// </summary>
        private const string NewLine = "\r\n";

        public static StringBuilder AppendLine(this StringBuilder sb)
        {
            return sb.Append(NewLine);
        }
        public static StringBuilder AppendLine(this StringBuilder sb, string value)
        {
            sb.Append(value);
            return sb.Append(NewLine);
        }
    }
}

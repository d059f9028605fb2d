/*
 * Accumulates --name value pairs into one command-line string through chained calls. Each pair is
 * followed by a space, so the result ends with a trailing space. Build, ToString and the implicit
 * conversion return the same text.
 */
using System.Text;

namespace OneCWebServiceApacheInstaller
{
    public class CommandLineBuilder
    {
        private readonly StringBuilder _sb = new StringBuilder();

        public CommandLineBuilder AddArgument(string paramName, string value)
        {
            // A pair is skipped when either part is null or empty; whitespace-only values still
            // pass.
            if (string.IsNullOrEmpty(value) || string.IsNullOrEmpty(paramName))
            {
                return this;
            }

            // For example, ("port", " 8080 ") appends --port "8080" followed by a space.
            _sb.AppendFormat("--{0} \"{1}\"", paramName.Trim(), value.Trim());
            _sb.Append(' ');
            return this;
        }

        /// <summary>
        /// The value is written unquoted and is not checked for null or empty.
        /// </summary>
        public CommandLineBuilder AddRawArgument(string paramName, string value)
        {
            _sb.AppendFormat("--{0} {1}", paramName.Trim(), value.Trim());
            _sb.Append(' ');
            return this;
        }

        public override string ToString() => _sb.ToString();

        public static implicit operator string(CommandLineBuilder lineBuilder) => lineBuilder.ToString();

        public string Build() => _sb.ToString();
    }
}

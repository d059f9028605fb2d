/*
 * Exception for token errors that folds a prefixed code and an optional parameter name into
 * Message. Example: code "1001", message "X" and parameter "url" give "TKN1001::X. Параметр: url";
 * without a parameter the result is "TKN1001::X".
 */
using System;

namespace Alnotor.Marcyronia
{
    public class TokenException : Exception
    {
        private string _code;
        private string? _parametrName;
        private string _prefix = "TKN";
        public TokenException(string code, string message) : base(message)
        {
            _code = code;
        }
        public TokenException(string code, string message, Exception inner) : base(message, inner)
        {
            _code = code;
        }
        /// <summary>
        /// These overloads record which input was at fault; a null or empty name leaves out the
        /// parameter suffix.
        /// </summary>
        public TokenException(string code, string message, string? parametrName) : base(message)
        {
            _code = code;
            _parametrName = parametrName;
        }
        public TokenException(string code, string message, string? parametrName, Exception inner) : base(message, inner)
        {
            _code = code;
            _parametrName = parametrName;
        }

        /// <summary>
        /// Because Message is overridden, passing one TokenException's Message into another repeats
        /// the prefix.
        /// </summary>
        public override string Message
        {
            get
            {
                if (!string.IsNullOrEmpty(_parametrName))
                {
                    return $"{_prefix}{_code}::{base.Message}. Параметр: {_parametrName}";
                }
                else
                {
                    return $"{_prefix}{_code}::{base.Message}";
                }
            }
        }

    }
}

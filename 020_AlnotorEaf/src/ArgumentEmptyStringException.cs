/*
 * An ArgumentException for string parameters that are null or empty; the constructors either take
 * the caller's message or fall back to a default message looked up through ThisAssembly.Resources.
 */
using System;
using System.Runtime.Serialization;

namespace Alnotor.Eaf {
    public class ArgumentEmptyStringException : ArgumentException {
        /// <summary>
        /// This text is the lookup key that the two constructors without a message pass to
        /// ThisAssembly.Resources.GetString.
        /// </summary>
        protected const string DefaultMessage = "The parameter cannot be an empty string or null.";

        public ArgumentEmptyStringException(string message, string paramName, Exception innerException)
            : base(message, paramName, innerException) {
        }

        public ArgumentEmptyStringException(string message, string paramName)
            : base(message, paramName) {
        }

        public ArgumentEmptyStringException(string paramName, Exception innerException)
            : base(ThisAssembly.Resources.GetString(DefaultMessage), paramName, innerException) {
        }

        public ArgumentEmptyStringException(string paramName)
            : base(ThisAssembly.Resources.GetString(DefaultMessage), paramName) {
        }

        protected ArgumentEmptyStringException(SerializationInfo info, StreamingContext context)
            : base(info, context) { }
    }
}

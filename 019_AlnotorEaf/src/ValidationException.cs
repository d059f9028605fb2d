/*
 * An exception that carries the ValidationResult behind a failed validation, readable through
 * Result. The shortest constructor builds its message from the result's own text.
 */
using System;

namespace Alnotor.Eaf
{
    /// <summary>
    /// Represents any validation error on some object.
    /// </summary>
    public class ValidationException : Exception
    {
        ValidationResult result;

        public ValidationException(ValidationResult result, string message, Exception innerException) 
            : base (message, innerException)
        {
            this.result = result;
        }

        public ValidationException(ValidationResult result, string message)
            : this (result, message, null)
        {
        }

        /// <summary>
        /// Reads result immediately, so a null result throws NullReferenceException; the message
        /// ends with result.ToString(), the indented list of broken rules.
        /// </summary>
        public ValidationException(ValidationResult result)
            : this(result, 
                "Validation of '" + result.ValidatedObject + "' found some broken rules:" + Environment.NewLine + result, null)
        {
        }

        public ValidationResult Result { get { return result; } }
    }
}

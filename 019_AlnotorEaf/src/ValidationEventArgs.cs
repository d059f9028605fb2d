/*
 * Wraps a single ValidationResult, set once in the constructor and exposed read-only.
 */
namespace Alnotor.Eaf
{
    public class ValidationEventArgs
    {
        // constructor

        public ValidationEventArgs(ValidationResult result) { this.result = result; }

        private ValidationResult result;

        public ValidationResult Result { get { return result; } }
    }
}

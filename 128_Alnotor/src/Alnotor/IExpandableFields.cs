using System.Security.Cryptography;

namespace Alnotor
{
    /// <summary>
    /// An abstraction for expandable objects. Objects may implement this interface when their internal structure is not known.
    /// </summary>
    public interface IExpandableFields
    {
        /// <summary>
        /// Get a field from expandable object.
        /// </summary>
        /// <param name="fieldName">Field name</param>
        /// <returns>Field value or null if the field has no value or is not present on object.</returns>
        object GetField(string fieldName);
        /// <summary>
        /// Set a field of expandable object.
        /// </summary>
        /// <param name="fieldName">Field name</param>
        /// <param name="value">Field value</param>
        void SetField(string fieldName, object value);
    }
}

using System.Linq;

namespace Alnotor.Warehouse.SQLite.Queryable.Exceptions
{
    /// <summary>
    ///     Represents an exception that is thrown by a violation of a NOT NULL constraint.
    /// </summary>
    public class NotNullConstraintException : SQLiteConstraintException
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="NotNullConstraintException"/> class
        ///     with a specified error message.
        /// </summary>
        /// <param name="message">A message that describes the error.</param>
        public NotNullConstraintException(string message)
            : base(message)
        { }
    }
}

using System.Linq;

namespace Alnotor.Warehouse.SQLite.Queryable.Exceptions
{
    /// <summary>
    ///     Represents an exception that is thrown by a violation of a UNIQUE constraint.
    /// </summary>
    public class UniqueConstraintException : SQLiteConstraintException
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="UniqueConstraintException"/> class
        ///     with a specified error message.
        /// </summary>
        /// <param name="message">A message that describes the error.</param>
        public UniqueConstraintException(string message)
            : base(message)
        { }
    }
}

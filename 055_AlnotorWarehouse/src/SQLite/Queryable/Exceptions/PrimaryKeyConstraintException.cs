using System.Linq;

namespace Alnotor.Warehouse.SQLite.Queryable.Exceptions
{
    /// <summary>
    ///     Represents an exception that is thrown by a violation of a primary key constraint.
    /// </summary>
    public class PrimaryKeyConstraintException : SQLiteConstraintException
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="PrimaryKeyConstraintException"/> class
        ///     with a specified error message.
        /// </summary>
        /// <param name="message">A message that describes the error.</param>
        public PrimaryKeyConstraintException(string message)
            : base(message)
        { }
    }
}

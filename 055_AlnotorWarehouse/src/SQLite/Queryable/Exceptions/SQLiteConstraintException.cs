using System.Linq;

namespace Alnotor.Warehouse.SQLite.Queryable.Exceptions
{
    /// <summary>
    ///     Represents an exception that is thrown by a violation of a SQLite constraint.
    /// </summary>
    public class SQLiteConstraintException : SQLiteException
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="SQLiteConstraintException"/> class
        ///     with a specified error message.
        /// </summary>
        /// <param name="message">A message that describes the error.</param>
        public SQLiteConstraintException(string message)
            : base(message)
        { }
    }
}

using System.Linq;

namespace Alnotor.Warehouse.SQLite.Queryable.Exceptions
{
    /// <summary>
    ///     Represents an exception that is thrown by a violation of a check constraint.
    /// </summary>
    public class CheckConstraintException : SQLiteConstraintException
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="CheckConstraintException"/> class
        ///     with a specified error message.
        /// </summary>
        /// <param name="message">A message that describes the error.</param>
        public CheckConstraintException(string message)
            : base(message)
        { }
    }
}

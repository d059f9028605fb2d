using System.Linq;

namespace Alnotor.Warehouse.SQLite.Queryable.Exceptions
{
    /// <summary>
    ///     Represents an exception that is thrown by a violation of a foreign key constraint.
    /// </summary>
    public class ForeignKeyConstraintException : SQLiteConstraintException
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="ForeignKeyConstraintException"/> class
        ///     with a specified error message.
        /// </summary>
        /// <param name="message">A message that describes the error.</param>
        public ForeignKeyConstraintException(string message)
            : base(message)
        { }
    }
}

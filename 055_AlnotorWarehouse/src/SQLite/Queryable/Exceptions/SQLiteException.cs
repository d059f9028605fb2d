using System;
using System.Linq;

namespace Alnotor.Warehouse.SQLite.Queryable.Exceptions
{
    /// <summary>
    ///     Represents an exception that is thrown by SQLite.
    /// </summary>
    public class SQLiteException : Exception
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="SQLiteException"/> class.
        /// </summary>
        public SQLiteException() : base()
        { }
        /// <summary>
        ///     Initializes a new instance of the <see cref="SQLiteException"/> class
        ///     with a specified error message.
        /// </summary>
        /// <param name="message">A message that describes the error.</param>
        public SQLiteException(string message)
            : base(message)
        { }
    }
}

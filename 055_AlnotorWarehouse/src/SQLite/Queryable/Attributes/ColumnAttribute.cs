using System;
using System.Linq;

namespace Alnotor.Warehouse.SQLite.Queryable.Attributes
{
    /// <summary>
    ///     Represents an attribute that maps a property to a column
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class ColumnAttribute : Attribute
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="ColumnAttribute"/> class
        /// </summary>
        /// <param name="name">The column name</param>
        public ColumnAttribute(string name)
        {
            // The name is kept exactly as passed, so its spelling and case must match the column
            // in the database; no check is made here for null or empty.
            this.Name = name;
        }

        /// <summary>
        ///     Gets the name of the column
        /// </summary>
        public string Name { get; }
    }
}

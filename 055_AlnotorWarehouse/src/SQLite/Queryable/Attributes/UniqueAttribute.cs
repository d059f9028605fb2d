using System;
using System.Linq;

namespace Alnotor.Warehouse.SQLite.Queryable.Attributes
{
    /// <summary>
    ///     Represents an attribute that specifies that the property
    ///     must be unique.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class UniqueAttribute : Attribute
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="UniqueAttribute"/> class
        /// </summary>
        public UniqueAttribute()
        { }
    }
}

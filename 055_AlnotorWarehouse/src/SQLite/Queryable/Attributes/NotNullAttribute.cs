using System;
using System.Linq;

namespace Alnotor.Warehouse.SQLite.Queryable.Attributes
{
    /// <summary>
    ///     Represents an attribute that specifies that the property
    ///     cannot be null.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class NotNullAttribute : Attribute
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="NotNullAttribute"/> class
        /// </summary>
        public NotNullAttribute()
        { }
    }
}

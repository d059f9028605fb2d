using System;
using System.Linq;

namespace Alnotor.Warehouse.SQLite.Queryable.Attributes
{
    /// <summary>
    ///     Represents an attribute that specifies that the property
    ///     should be ignored.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class IgnoreAttribute : Attribute
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="IgnoreAttribute"/> class
        /// </summary>
        public IgnoreAttribute()
        { }
    }
}

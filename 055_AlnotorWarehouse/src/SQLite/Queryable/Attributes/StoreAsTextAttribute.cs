using System;
using System.Linq;

namespace Alnotor.Warehouse.SQLite.Queryable.Attributes
{
    /// <summary>
    ///     Represents an attribute that specifies that the enumeration
    ///     should be store as text in the database.
    /// </summary>
    [AttributeUsage(AttributeTargets.Enum)]
    public class StoreAsTextAttribute : Attribute
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="StoreAsTextAttribute"/> class
        /// </summary>
        public StoreAsTextAttribute()
        {
        }
    }
}

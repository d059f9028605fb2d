using System;
using System.Linq;

namespace Alnotor.Warehouse.SQLite.Queryable.Attributes
{
    /// <summary>
    ///     Represents an attribute that maps a class to a view
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ViewAttribute : Attribute
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="ViewAttribute"/> class
        /// </summary>
        /// <param name="name">The view name</param>
        public ViewAttribute(string name)
        {
            // The name is kept exactly as passed and is never checked, so it must match an
            // existing view name in the database.
            this.Name = name;
        }

        /// <summary>
        ///     Gets the name of the view
        /// </summary>
        public string Name { get; }
    }
}

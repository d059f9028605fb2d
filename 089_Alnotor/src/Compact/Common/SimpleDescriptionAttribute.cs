namespace Alnotor.Compact.Common
{
    using System;

    /// <summary>
    /// Simple atribute for setting description to enumeration item.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class SimpleDescriptionAttribute : Attribute
    {
        /// <summary>
        /// Assigned by the constructor and may be replaced later through Description.
        /// </summary>
        private string _description;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="SimpleDescriptionAttribute"/> class.
        /// </summary>
        /// <param name="descr">The description.</param>
        public SimpleDescriptionAttribute(string descr)
        {
            this._description = descr;
        }

        /// <summary>
        /// Gets or sets description.
        /// </summary>
        public string Description
        {
            get
            {
                return this._description;
            }

            // The setter lets attribute syntax name the property as well as pass the constructor
            // argument.
            set
            {
                this._description = value;
            }
        }
    }
}

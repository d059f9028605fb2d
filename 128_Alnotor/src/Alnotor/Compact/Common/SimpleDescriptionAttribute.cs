/*
 * Defines a field attribute that holds a settable description string; one field may carry several
 * of them.
 */
using System;
using Alnotor;

namespace Alnotor.Compact.Common
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple=true)]
    public class SimpleDescriptionAttribute : Attribute
    {
        private string _description;

        /// <summary>
        /// The constructor stores the argument as given, without checking for null.
        /// </summary>
        public SimpleDescriptionAttribute(string descr)
        {
            _description = descr;
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }
    }

}

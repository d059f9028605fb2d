using System;

namespace Alnotor.DataCollection
{
    /// <summary>
    /// Used on massive open (no explicit serialization configuration) solutions
    /// where it's necessary to sign properties that contains the main object
    /// of serialization.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class PrimaryAttribute : Attribute
    {
        private bool primary;
        /// <summary>
        /// The parameterless form marks the property as primary. Pass false to mark it explicitly
        /// as not primary.
        /// </summary>
        public PrimaryAttribute() : this(true){}
        public PrimaryAttribute(bool primary)
	    {
            this.primary = primary;
	    }

        public bool Primary
        {
            get { return primary; }
        }
    }
}

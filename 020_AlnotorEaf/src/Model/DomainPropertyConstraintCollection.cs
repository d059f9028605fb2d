/*
 * Holds a property's constraints keyed by Alias and lets them be converted to and from text
 * through a TypeConverter. The text form joins the constraints with " | ", and parsing is handed
 * to DomainPropertyConstraint.Parse.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using Alnotor;

namespace Alnotor.Eaf.Model
{
    /// <summary>
    /// The attribute lets designers and TypeDescriptor-based code turn strings into this collection
    /// and back.
    /// </summary>
    [TypeConverter(typeof(DomainPropertyConstraintCollectionConverter))]
    public class DomainPropertyConstraintCollection : KeyedCollection<string, DomainPropertyConstraint>
    {
        public DomainPropertyConstraintCollection()
        {
        }

        /// <summary>
        /// Each constraint is keyed by its Alias, so two constraints with one alias cannot both be
        /// added.
        /// </summary>
        protected override string GetKeyForItem(DomainPropertyConstraint item)
        {
            return item.Alias;
        }

        public DomainPropertyConstraint this[string alias]
        {
            get
            {
                // Returns null for an unknown alias instead of throwing KeyNotFoundException.
                if (this.Contains(alias))
                    return base[alias];

                return null;
            }
        }

        public override string ToString()
        {
			// Each constraint appears through its own ToString; two constraints give "a | b".
			return String_ExtensionMethods.Join(" | ", this);
        }
    }


    /// <summary>
    /// Only string is handled here; every other source or target type goes to the base converter.
    /// </summary>
    public class DomainPropertyConstraintCollectionConverter : TypeConverter
    {
        public DomainPropertyConstraintCollectionConverter() { }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string))
                return true;

            return base.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(string))
                return true;

            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
                return ConvertFromString(value as string);

            return base.ConvertFrom(context, culture, value);
        }
        
        public DomainPropertyConstraintCollection ConvertFromString(string value)
        {
            // Parsing the text into constraints is done by DomainPropertyConstraint.Parse, which
            // returns the whole collection.
            return DomainPropertyConstraint.Parse(value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (value is DomainPropertyConstraintCollection)
                return ConvertToString(value as DomainPropertyConstraintCollection);

            return base.ConvertTo(context, culture, value, destinationType);
        }

        /// <summary>
        /// Yields the same " | " joined text as the collection's ToString.
        /// </summary>
        public string ConvertToString(DomainPropertyConstraintCollection value)
        {
            return value.ToString();
        }
    }
}

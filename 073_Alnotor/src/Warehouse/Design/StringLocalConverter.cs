/*
 * Converts between stored string values and localized display names using a dictionary loaded once
 * from a resource set for the current UI culture. Resource keys are a type name, a dot, then the
 * stored value. The prefix comes from the constructor or, failing that, from the property's
 * StringEditorListItemProvider attribute, and is cached in the instance once found. ConvertTo
 * looks up prefix plus value, and ConvertFrom searches the values in reverse. Any missing piece
 * falls back to returning the input text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Resources;
using System.Collections;
using System.Linq;

namespace Alnotor.Warehouse.Design
{
    public class StringLocalConverter : TypeConverter
    {
        static Dictionary<string, string> _rusEngDict;

        /// <summary>
        /// Any load failure is swallowed and leaves _rusEngDict null, which makes both conversions
        /// return their input text as is.
        /// </summary>
        static StringLocalConverter()
        {
            try
            {
                ResourceManager manager = new ResourceManager(@"Alnotor.Warehouse.Com.Design.Editors.EnumNamesResource",
                                                              typeof (EnumTypeConverter).Assembly);
                // Passing true for createIfNotExists and tryParents lets the lookup fall back to
                // parent cultures when no exact culture resource exists.
                _rusEngDict = manager.GetResourceSet(CultureInfo.CurrentUICulture, true, true).Cast<DictionaryEntry>().
                    ToDictionary(
                    r => r.Key.ToString(),
                    r => r.Value.ToString());
            }
            catch { }
        }

        /// <summary>
        /// Empty until set by the constructor or resolved from an attribute; once non-empty it is
        /// never recomputed.
        /// </summary>
        private string _namePrefix = "";

        public StringLocalConverter()
        {
        }
        public StringLocalConverter(string namePrefix) { _namePrefix = namePrefix; }
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return true;
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return true;
        }

        /// <summary>
        /// Returns the first StringEditorListItemProvider attribute on the property, or null when
        /// there is none.
        /// </summary>
        private Alnotor.Common.StringEditorListItemProviderAttribute GetStringListItemProviderAttribute(
            ITypeDescriptorContext context)
        {
            Alnotor.Common.StringEditorListItemProviderAttribute result = null;
            foreach (Attribute attr in context.PropertyDescriptor.Attributes)
            {
                if (attr != null && attr is Alnotor.Common.StringEditorListItemProviderAttribute)
                {
                    result = attr as Alnotor.Common.StringEditorListItemProviderAttribute;
                    break;
                }
            }
            return result;
        }

        private string GetNamePrefix(ITypeDescriptorContext context)
        {
            
            if (!string.IsNullOrEmpty(_namePrefix))
                return _namePrefix;


            // Without a property descriptor no prefix can be found, so the empty prefix is
            // returned and lookups use bare keys.
            if (context == null || context.PropertyDescriptor == null || context.PropertyDescriptor.Attributes == null)
                return _namePrefix;

            var att = GetStringListItemProviderAttribute(context);
            if (att == null) 
                return _namePrefix;

            // An enum type named Mode gives the prefix "Mode."
            _namePrefix = att.GetEnumType().Name + ".";
            return _namePrefix;


        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value == null)
                return base.ConvertFrom(context, culture, value);

            string strVal = value.ToString();
            try
            {
                if (_rusEngDict == null)
                    return strVal;

                string prefix = GetNamePrefix(context);
                // Takes the first entry whose translation equals the text and whose key has the
                // prefix, using an ordinal match, then strips the prefix. For example, the entry
                // "Mode.Fast" → "Quick" turns "Quick" into "Fast".
                var s = _rusEngDict.Where(x => x.Value == strVal && x.Key.StartsWith(prefix, StringComparison.Ordinal))
                    .Select(x => x.Key.Substring(prefix.Length)).FirstOrDefault();  
                if (s == null)
                    return strVal;
                return s;

            }
            catch (Exception)
            {
                // Any failure during lookup yields null instead of the original text.
                return null;
            }
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value,
                                         Type destinationType)
        {
            if (value == null)
                return base.ConvertTo(context, culture, value, destinationType);

            string strVal = value.ToString();
            try
            {

			   if (_rusEngDict == null)
			       return strVal;

           	    // With the prefix "Mode." and the value "Fast", the key looked up is "Mode.Fast".
           	    // A key that is not found returns the untranslated text.
           	    string res = GetNamePrefix(context) + strVal;
                if(!_rusEngDict.ContainsKey(res))
				   return strVal;

			    string result = _rusEngDict[res];
			    if (result == null)
                    return strVal;
                return result;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}

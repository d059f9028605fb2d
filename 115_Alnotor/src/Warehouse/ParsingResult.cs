using System;
using System.Collections.Specialized;
using System.Reflection;
using Alnotor.Barcoding;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// This class stores parsing results for <c>Action/Let</c> command 
    /// in a FieldName:Value pairs. It also stores the current barcode template
    /// for <c>evaulexp</c> tag calculations.
    /// </summary>
    /// <remarks>
    /// There are two key fields: FieldName and Value. FieldName stores the 
    /// unique name of the barcode field. Value stores the value of barcode field.
    /// </remarks>
    [System.Runtime.InteropServices.ComVisible(false)]
    [IntellisenseAttribute(true)]
    public class ParsingResult : IExpandable
    {
        /// <summary>
        /// Creates a new Parsing result instance 
        /// </summary>
        /// <param name="success">Whether the barcode was parsed.</param>
        [Alnotor.IntellisenseAttribute(false)]
        public ParsingResult(bool success)
        {
            // Success only records what the caller reports. It is never derived from Values.
            Success = success;
        }


        /// <summary>
        /// <para>Indicates whether barcode was successfully parsed.  You can use
        /// the fields defined in the template below.</para>
        /// <para>Note that you should not use this parameter directly in your
        /// scripts because it can break the upwards compatibility.  We strongly
        /// recommend that you use something like <c>"{Success}"</c> in the
        /// template below so you can later use the <c>{Success}</c> expression
        /// in your data-collection configurations.</para>
        /// </summary>
        public bool Success { get; private set; }

        /// <summary>
        /// Provides access to the parsing result values in a <c>"FieldName"
        /// =&gt; "value"</c> manner.
        /// </summary>
        public string this[string key]
        {
            // Values is case-insensitive under the current culture, so "Lot" and "LOT" read the
            // same field. A field that was never matched gives null, not an exception.
            get
            {
                return Values[key];
            }
        }

        Barcoding.Ean128 _ean128;
        /// <summary>
        /// Gets the raw EAN128 value of the barcode
        /// (without the initial "]C1" string).
        /// </summary>
        public Barcoding.Ean128 Ean128
        {
            // Stays null unless the EAN-128 path in TemplateParser set it.
            get { return _ean128; }
            set { _ean128 = value; }
        }

        /// <summary>
        /// Stores parsing results for pattern compliant barcodes.
        /// </summary>
        public NameValueCollection Values = new NameValueCollection(StringComparer.CurrentCultureIgnoreCase);

        /// <summary>
        /// Stores parsing result templates. 
        /// </summary>
        public NameValueCollection PatternInfos = new NameValueCollection();

        /// <summary>
        /// Contains all templates defined in script, even if matching ones are known alias to strict types
        /// </summary>
        public NameValueCollection OrigPatternInfos = new NameValueCollection();

        /// <summary>
        /// Each read builds a new collection from Values, so adding to the returned collection does
        /// not change this result.
        /// </summary>
        [Alnotor.IntellisenseAttribute(false)]
        public FieldValueCollection Fields
        {
            get
            {
                var result = new FieldValueCollection();
                foreach (var key in Values.Keys)
                {
                    var f = new FieldValue();
                    f.FieldName = (string)key;
                    f.Value = Values[(string)key];
                    result.Add(f);
                }
                return result;
            }
        }

        [Alnotor.IntellisenseAttribute(false)]
        public PropertyInfo GetProperty(string propertyName, FieldInfoCollection declaredFields)
        {
            return null;
        }

        [Alnotor.IntellisenseAttribute(false)]
        public PropertyInfo[] GetProperties(FieldInfoCollection declaredFields)
        {
            return null;
        }

        [NonSerialized]
        private Type thisType = null;

        [Alnotor.IntellisenseAttribute(false)]
        public object GetField(string fieldName)
        {
            // The type is looked up once and cached for later field lookups.
            if (thisType == null)
                thisType = this.GetType();
            // Public properties win over template fields, so a field named "Success", "Values" or
            // "Ean128" (in any letter case) returns the property, never the parsed value.
            PropertyInfo pinfo = thisType.GetProperty(fieldName,
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.IgnoreCase);
            if (pinfo != null)
                return pinfo.GetValue(this, null);
            else
                return this[fieldName];
        }

        [Alnotor.IntellisenseAttribute(false)]
        public void SetField(string fieldName, object value)
        {
        }
    }
}

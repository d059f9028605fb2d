/*
 * Describes one binding from a named source value to a property path on a designer object, with an
 * optional format. BindData resolves the binding name against the data through
 * DataBinder.FindTemplateValue, formats the result with FormatData, and passes it to
 * DataBinder.BindData to write into the target. Subclasses can override the formatting or the
 * whole binding step.
 */
using System;
using System.Globalization;

namespace Alnotor.GlyphDesigner
{
    public class DataBinding
    {
        private string bindingName;
        private string objectId;
        private string propertyPath;
        private string format;

        public DataBinding(string objectId, string propertyPath, string bindingName, string format)
        {
            this.objectId = objectId;
            this.propertyPath = propertyPath;
            this.bindingName = bindingName;
            this.format = format;
        }


        public DataBinding(string objectId, string propertyPath, string bindingName)
            : this(objectId, propertyPath, bindingName, null)
        { }

        public DataBinding()
        { }

        public string BindingName
        {
            get { return bindingName; }
            set { bindingName = value; }
        }

        public string ObjectId
        {
            get { return objectId; }
            set { objectId = value; }
        }

        /// <summary>
        /// Exposes the propertyPath field, which is the dotted path that BindData writes to.
        /// </summary>
        public string PropertyName
        {
            get { return propertyPath; }
            set { propertyPath = value; }
        }

        public string Format
        {
            get { return format; }
            set { format = value; }
        }

        /// <summary>
        /// A DateTime gets a new DateTimeFormatInfo and the listed numeric types get a new
        /// NumberFormatInfo, both culture-independent. Decimal and every other type fall through to
        /// InvariantCulture.
        /// </summary>
        protected virtual IFormatProvider GetFormatProvider(object data)
        {
            if (data is DateTime)
                return new DateTimeFormatInfo();
            else if (data is float || data is short || data is int || data is long || data is double)
                return new NumberFormatInfo();
            else
                return CultureInfo.InvariantCulture;
        }

        protected string FormatData(IFormattable data, string format)
        {
            return data.ToString(format, GetFormatProvider(data));
        }

        /// <summary>
        /// Only non-null data with a non-empty Format is changed. IFormattable values take Format
        /// as a format string, so 3.5 with "0.00" gives "3.50", and a failure keeps the raw value.
        /// Other values take Format as a composite string such as "Value: {0}", and that call has
        /// no catch, so a bad composite format throws to the caller.
        /// </summary>
        public virtual object FormatData(object data)
        {
            if (data != null && Format != null && Format != string.Empty)
            {
                if (data is IFormattable)
                {
                    try
                    {
                        data = FormatData(data as IFormattable, Format);
                    }
                    catch
                    { }
                }
                else
                {
                    data = string.Format(Format, data);
                }
            }

            return data;
        }

        public virtual void BindData(object target, object data)
        {
            // Wrapping the name in braces makes it a token path rather than literal text, and its
            // first segment stands for the data itself.
            data = DataBinder.FindTemplateValue(data, "{" + bindingName + "}");
            object formattedData = FormatData(data);
            DataBinder.BindData(target, propertyPath, formattedData);
        }
    }
}

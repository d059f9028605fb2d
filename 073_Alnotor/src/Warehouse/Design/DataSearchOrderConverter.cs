/*
 * Shows a collection of data search modes in a property grid as one comma-separated line of mode
 * names; only conversion to string is supported.
 */
using System.ComponentModel;
using System.Globalization;

namespace Alnotor.Warehouse.Design
{
    internal class DataSearchOrderConverter : TypeConverter
    {
        public DataSearchOrderConverter() { }

        public override bool CanConvertTo(ITypeDescriptorContext context, System.Type destType)
        {
            return destType == typeof(string);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value,
            System.Type destType)
        {
            var searchOrder = value as DataSearchModeCollection;
            if (searchOrder != null)
            {
                var searchModes = new string[searchOrder.Count];
                for (int i = 0; i < searchOrder.Count; i++)
                {
                    var modeName = EnumTypeConverter.GetName(typeof(DataSearchMode), searchOrder[i]);
                    // A mode with no name from the enum converter falls back to its ToString text,
                    // so two named modes A and B give "A, B".
                    searchModes[i] = string.IsNullOrEmpty(modeName) ? searchOrder[i].ToString() : modeName;
                }
                return string.Join(", ", searchModes);
            }
            // Values that are not a search-mode collection, null included, are left to the base
            // converter.
            return base.ConvertTo(context, culture, value, destType);
        }
    }
}

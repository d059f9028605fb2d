/*
 * Contract for converting a domain property's value to and from its stored raw form.
 */
using System.ComponentModel;
using Alnotor.Eaf.Model;

namespace Alnotor.Eaf {

    [TypeConverter(typeof(IPropertyValueConverterConverter))]
    public interface IPropertyValueConverter {
        object ConvertToRawValue(DomainPropertyInfo pi, object value);

        object ConvertFromRawValue(DomainPropertyInfo pi, object source);
    }
}

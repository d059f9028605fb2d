/*
 * Maps an entity property to its stored Guid and back: a null entity is stored as Guid.Empty, and
 * a raw value that is not a Guid reads back as null.
 */
using System;
using Alnotor.Eaf.Model;

namespace Alnotor.Eaf {
    public class UidToEntityConverter : IPropertyValueConverter {
        public object ConvertFromRawValue(DomainPropertyInfo pi, object value) {
            if (value is Guid)
                return ServerData.RequestDomainObject(pi.PropertyType, (Guid)value);
            return null;
        }

        public object ConvertToRawValue(DomainPropertyInfo pi, object source) {
            if (source == null)
                return Guid.Empty;
            return ((EntityObject)source).Uid;
        }
    }
}

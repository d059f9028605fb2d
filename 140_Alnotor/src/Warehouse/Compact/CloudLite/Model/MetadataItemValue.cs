/*
 * Holds one number, boolean, string or DateTime together with a ValueKind recording which of the
 * four it is. Each public constructor sets the kind from its argument type, and neither field
 * changes afterwards.
 */
using System;

namespace Alnotor.Warehouse.Compact.CloudLite.Model
{
    public class MetadataItemValue
    {
        private MetadataItemValue(ValueKind valueKind, Object value)
        {
            this.kind = valueKind;
            this.value = value;
        }

        public MetadataItemValue(double value)
            : this(ValueKind.Number, value)
        { }

        public MetadataItemValue(bool value)
            : this(ValueKind.Boolean, value)
        { }

        public MetadataItemValue(string value)
            : this(ValueKind.String, value)
        { }

        public MetadataItemValue(DateTime value)
            : this(ValueKind.DateTime, value)
        { }

        private ValueKind kind;
        private Object value;
    }
}

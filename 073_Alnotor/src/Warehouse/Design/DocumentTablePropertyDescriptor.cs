/*
 * Exposes one named field of a Row as a property, so that data-binding or designer code can read
 * and write that field like a normal property. GetValue and SetValue pass the component, cast to
 * Row, to GetField and SetField under the field name. The property type is resolved from the
 * field's type-name string, and reset and serialization are turned off.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms.Design;

namespace Alnotor.Warehouse.Design
{
    public class DocumentTablePropertyDescriptor : PropertyDescriptor
    {
        private FieldInfo fi;

        /// <summary>
        /// The field name becomes the property name, and no attributes are passed to the base.
        /// </summary>
        public DocumentTablePropertyDescriptor(FieldInfo fi)
            : base(fi.FieldName, null)
        {
            this.fi = fi;
        }

        public override bool CanResetValue(object component)
        {
            return false;
        }

        public override Type ComponentType
        {
            get { return typeof(Alnotor.Warehouse.Row); }
        }

        public override object GetValue(object component)
        {
            // Any component that is not a Row throws InvalidCastException here.
            Row row = (Row)component;
            return row.GetField(fi.FieldName);
        }

        public override bool IsReadOnly
        {
            get { return false; }
        }

        public override Type PropertyType
        {
            // The Type is looked up again from the stored type-name string on each read.
            get { return FieldInfo.GetTypeFromTypeName(fi.FieldType); }
        }

        public override void ResetValue(object component)
        {
        }

        public override void SetValue(object component, object value)
        {
            Row row = (Row)component;
            row.SetField(fi.FieldName, value);
        }

        public override bool ShouldSerializeValue(object component)
        {
            return false;
        }
    }
}

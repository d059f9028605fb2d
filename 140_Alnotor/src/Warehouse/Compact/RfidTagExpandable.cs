/*
 * Extends an RFID tag with named fields that are looked up first among the tag's own properties
 * and otherwise kept in a private Expandable instance. GetField and SetField resolve the name by
 * reflection, ignoring case; the IExpandable members Fields, GetProperty and GetProperties are
 * forwarded to the private instance, whose field definitions come from Environment.CommonFields.
 */
using System;
using System.Reflection;
using Alnotor.DataCollection;
using MelleVia;

namespace Alnotor.Warehouse.Compact
{
    /// <summary>
    /// Enpands RfidTag with arbitrary named I/O fields removing Tag.State in a profis.
    /// All chaanges are NOT commited between sessions.
    /// </summary>
    public class RfidTagExpandable : RfidTag, IExpandable
    {
        /// <summary>
        /// Stores only the fields whose names do not match a property of this type.
        /// </summary>
        private PrivateExpandable privateExpandable = new PrivateExpandable();

        public RfidTagExpandable(RfidReader reader, int antennaId, int rssi, string tagId, ushort pc)
            : base(reader, antennaId, rssi, tagId, pc)
		{}
		
        public RfidTagExpandable(ObjectIdentity oi)
            : base(oi)        
        {}

        public RfidTagExpandable(string tagId)
            : base(tagId)        
        {}

        public RfidTagExpandable(object reader, int antennaId, int rssi, string tagId, ObjectIdentity epcuii)
            :base((RfidReader)reader,antennaId,rssi,tagId,epcuii)
        {}

        #region IExpandable members

        /// <summary>
        /// Return field list for this container
        /// </summary>
        public FieldValueCollection Fields
        {
            get
            {
                return privateExpandable.Fields;
            }
        }

        public PropertyInfo GetProperty(string propertyName, Alnotor.Warehouse.FieldInfoCollection declaredFields)
        {
            return privateExpandable.GetProperty(propertyName, declaredFields);
        }

        public PropertyInfo[] GetProperties(Alnotor.Warehouse.FieldInfoCollection declaredFields)
        {
            return privateExpandable.GetProperties(declaredFields);
        }

        public object GetField(string fieldName)
        {
            // A property wins over a dynamic field of the same name; for example
            // GetField("fields") matches the Fields property and returns its collection.
            var p = typeof(RfidTagExpandable).GetProperty(fieldName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.IgnoreCase);
            if (p != null)
                return p.GetValue(this, null);
            
            return privateExpandable.GetField(fieldName);
        }

        public void SetField(string fieldName, object value)
        {
            var p = typeof(RfidTagExpandable).GetProperty(fieldName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.IgnoreCase);
            if (p != null)
            {
                // The incoming value is converted to the property's type before assignment,
                // whereas values for the private fields are passed on unconverted.
                p.SetValue(this, Convertion.Convert(value, p.PropertyType), null);
                return;
            }

            privateExpandable.SetField(fieldName, value);
        }

        class PrivateExpandable : Expandable
        {
            public override FieldInfo GetAssociatedFieldInfo(string fieldName)
            {
                // With no common fields loaded, no field definition is found and null is returned.
                if (Environment.CommonFields != null)
                {
                    return Environment.CommonFields.FindByFieldName(fieldName);
                }
                else
                    return null;
            }
        }

        #endregion
    }
}

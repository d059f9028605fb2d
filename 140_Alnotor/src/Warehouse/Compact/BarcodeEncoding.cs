/*
 * Describes a named, switchable barcode encoding whose extra settings live in a list of named
 * field values, and reads and writes it as XML attributes. GetField and SetField route a name
 * either to a public property found by reflection or to that field list, and the XML constructor
 * feeds every attribute other than name and enabled through SetField. BarcodeEncodingCollection
 * accepts only BarcodeEncoding items and refuses replacement by index. BarcodeSettings holds one
 * such collection.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using Alnotor;
using Alnotor.DataCollection;
using Alnotor.DataCollection.Xml;

namespace Alnotor.Warehouse.Compact {

    /// <summary>
    /// Name and Enabled are kept in dedicated fields and written as fixed attributes; any other
    /// setting is either a public property or a FieldValue entry in Fields.
    /// </summary>
    public class BarcodeEncoding : Alnotor.Warehouse.Expandable, IXmlSelfSerializable {

        private string name = "";
        private bool enabled = true;

        public BarcodeEncoding() { }

        public string Name {
            get { return this.name; }
            set { this.name = value; }
        }

        public bool Enabled {
            get { return this.enabled; }
            set { this.enabled = value; }
        }

        /// <summary>
        /// Reads the field list first and falls back to a reflected property, so a stored entry
        /// hides a property of the same name; an unknown name returns null.
        /// </summary>
        public override object GetField(string fieldName) {
            var field = this.Fields.FindByFieldName(fieldName);
            if (field != null)
                return field.Value;

            var prop = ReflectionCache.GetProperty(GetType(), fieldName);
            if (prop != null)
                return prop.GetValue(this, null);

            return null;
        }
        /// <summary>
        /// Tries the property first, the reverse of GetField's order, so a name matching a property
        /// never reaches the field list.
        /// </summary>
        public override void SetField(string fieldName, object value) {
            var prop = ReflectionCache.GetProperty(GetType(), fieldName);
            if (prop != null) {
                prop.SetValue(this, Convertion.Convert(value, prop.PropertyType), null);
                return;
            }

            var field = this.Fields.FindByFieldName(fieldName);
            if (field != null)
                field.Value = value;
            else {
                // With neither a property nor an entry of this name, a new entry is appended; the
                // first call with a name adds it and later calls overwrite that entry's value in
                // place.
                field = new FieldValue();
                field.FieldName = fieldName;
                field.Value = value;
                this.Fields.Add(field);
            }
        }

        public BarcodeEncoding(XmlSerializationSchema schema, XmlSerializationFormatter formater) {
            string attributeName, attributeValue;
            while (formater.ReadAttribute(out attributeName, out attributeValue)) {
                // Names are compared case-insensitively. The enabled value goes through
                // Convert.ToBoolean with the invariant culture, which takes "true" or "False" and
                // throws FormatException on text such as "1". Every other attribute arrives as a
                // string through SetField.
                if (String.Compare(attributeName, "name", true) == 0)
                    this.name = attributeValue;
                else if (String.Compare(attributeName, "enabled", true) == 0)
                    this.enabled = Convert.ToBoolean(attributeValue, System.Globalization.CultureInfo.InvariantCulture);
                else
                    this.SetField(attributeName, attributeValue);
            }
        }

        /// <summary>
        /// Writes name and enabled, then one attribute per field entry; entries whose value is null
        /// are skipped.
        /// </summary>
        public void WriteObjectData(XmlSerializationSchema schema, XmlSerializationFormatter formater) {
            formater.WriteAttribute(schema, "name", this.name, false);
            formater.WriteAttribute(schema, "enabled", this.enabled);

            FieldValueCollection complexFields = new FieldValueCollection();
            foreach (var item in this.fields) {
                if (item.Value != null) {
                    Type fieldType = item.Value.GetType();
                    // Only primitives, enums, DateTime and string are written as attributes, so an
                    // entry holding, for example, a list is not written here.
                    if (fieldType.IsPrimitive || fieldType.IsEnum || fieldType == typeof(DateTime) || fieldType == typeof(string))
                        formater.WriteAttribute(schema, item.FieldName, item.Value, false);
                    else
                        complexFields.Add(item);
                }
            }
        }
    }

    /// <summary>
    /// Typed wrapper over CollectionBase; OnValidate runs for items added through List, and Add
    /// returns the new item's index.
    /// </summary>
    [EntityType(EntityTypeCode.BarcodeEncoding)]
    public class BarcodeEncodingCollection : System.Collections.CollectionBase {

        public BarcodeEncodingCollection() { }
        /// <summary>
        /// Every element is validated before AddRange, so one wrong element throws and leaves the
        /// collection empty.
        /// </summary>
        public BarcodeEncodingCollection(System.Collections.ICollection collection) {
            if (collection == null)
                throw new ArgumentNullException(nameof(collection));

            foreach (var obj in collection)
                this.OnValidate(obj);

            InnerList.AddRange(collection);
        }

        /// <summary>
        /// Rejects null and any object that is not a BarcodeEncoding or a subclass, naming the
        /// offending value in the message.
        /// </summary>
        protected override void OnValidate(Object element) {
            if (element == null || !(typeof(BarcodeEncoding).IsAssignableFrom(element.GetType())))
                throw new ArgumentException(this.GetType().ToString() + " cannot contain '" + ((element == null) ? "<null>" : element.ToString()) + "'. It can only contain objects of " + typeof(BarcodeEncoding).FullName + " type");

            base.OnValidate(element);
        }
        /// <summary>
        /// Throwing here makes assignment by index through IList fail, so items can only be added
        /// or removed.
        /// </summary>
        protected override void OnSet(Int32 index, Object oldValue, Object newValue) {
            throw new NotSupportedException();            
        }

        public int Add(BarcodeEncoding row) {
            return this.List.Add(row);
        }
        public int IndexOf(BarcodeEncoding row) {
            return this.List.IndexOf(row);
        }
        public bool Contains(BarcodeEncoding row) {
            return this.List.Contains(row);
        }
        public void Remove(BarcodeEncoding row) {
            this.List.Remove(row);
        }

        /// <summary>
        /// Read-only indexer; an index outside 0 to Count − 1 throws from the inner list.
        /// </summary>
        public BarcodeEncoding this[int index] {
            get { return this.List[index] as BarcodeEncoding; }
        }
    }

    public class BarcodeSettings {
        /// <summary>
        /// Created with the settings object and exposed without a setter, so callers fill this one
        /// instance.
        /// </summary>
        private BarcodeEncodingCollection encodings = new BarcodeEncodingCollection();

        public BarcodeSettings() { }

        public BarcodeEncodingCollection Encodings {
            get { return this.encodings; }
        }
    }
}

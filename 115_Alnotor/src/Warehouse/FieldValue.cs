/*
 * Pairs a field name with a value of any type, and collects such pairs under case-insensitive
 * names. FieldValueCollection can enforce unique names on insert, or skip that when built with
 * checkDublicates false. Its string indexer reads a value or upserts one, and IsEmptyAll and
 * CompareFields judge emptiness and equality while treating missing fields leniently.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Text;
using Alnotor.DataCollection;
using Alnotor.Reflect;
using Alnotor.DataCollection.Xml;
using System.Drawing.Design;
using System.ComponentModel;

namespace Alnotor.Warehouse
{
    [EntityType(EntityTypeCode.Element), ComVisible(true), ProgId("Alnotor.Warehouse.FieldValue")]
    [EntityBind("Alnotor.Warehouse.FieldValue")]
    [Guid("754d9092-5199-43b6-adf4-59dba51c7bc3")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class FieldValue : BusinessObject
    {
        public FieldValue()
        { }

        /// <summary>
        /// Assigns the fields directly, so OnFieldNameChanged is not called.
        /// </summary>
        public FieldValue(string fieldName, string value)
        {
            this.fieldName = fieldName;
            this.value = value;
        }

        /// <summary>
        /// Only fieldName is restored; Value stays null.
        /// </summary>
        private FieldValue(SerializationInfo info, StreamingContext context)
        {
            Hashtable buffer = new Hashtable();
            SerializationInfoEnumerator e = info.GetEnumerator();
            while (e.MoveNext())
            {
                SerializationEntry se = e.Current;
                buffer.Add(se.Name, se.Value);
            }
            if (buffer.Contains("fieldName"))
                fieldName = Convertion.Convert(buffer["fieldName"], typeof(string)) as string;

        }

        string fieldName;
        object value;

        /// <summary>
        /// Logical field name
        /// </summary>
        [Primary]
        public string FieldName
        {
            get { return fieldName; }
            set
            {
                // The hook runs only when the name actually changes.
                if (fieldName != value)
                {
                    fieldName = value;
                    OnFieldNameChanged();
                }
            }
        }

        protected virtual void OnFieldNameChanged()
        {
        }

        /// <summary>
        /// Field value.
        /// </summary>
        [Browsable(false)]
        public object Value
        {
            get { return value; }
            set { this.value = value; }
        }

        /// <summary>
        /// For serialization value direct
        /// </summary>
        [XmlSerializable(XmlSerializationType.CData), Editor("Alnotor.Warehouse.Design.StringEditorTextNotEditable, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        public string ValueTemplate
        {
            // String view of Value: null gives "", otherwise ToString. The setter stores the
            // string itself, so an Int32 5 written back through here becomes the string "5".
            get
            {
                if (Value == null)
                    return "";
                return Value.ToString();
            }
            set
            {
                Value = value;
            }
        }

        /// <summary>
        /// Create new instance of FieldValue object as copy current object.
        /// </summary>
        /// <returns></returns>
        public virtual FieldValue Clone()
        {
            // Shallow copy: a reference-type Value is shared between the two objects. Derived
            // classes get a base FieldValue unless they override.
            FieldValue obj = new FieldValue();
            obj.fieldName = this.fieldName;
            obj.Value = value;
            return obj;
        }

        /// <summary>
        /// Names compare case-insensitively and values through ObjectOp.Equals.
        /// </summary>
        public override bool Equals(object obj)
        {
            FieldValue o = obj as FieldValue;
            return o != null && String.Equals(o.FieldName, this.fieldName, StringComparison.OrdinalIgnoreCase) && ObjectOp.Equals(Value, o.Value);
        }
    }

    [ComVisible(true), ProgId("Alnotor.Warehouse.FieldValueCollection")]
    [EntityType(EntityTypeCode.Collection | EntityTypeCode.Element)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class FieldValueCollection : BusinessObjectCollection
    {
        /// <summary>
        /// When true, OnInsert rejects repeated instances and names.
        /// </summary>
        bool checkDublicates = true;

        public FieldValueCollection()
        {

        }

        public FieldValueCollection(bool checkDublicates)
        {
            this.checkDublicates = checkDublicates;
        }

        /// <summary>
        /// Every item is type-checked first. AddRange on InnerList skips OnInsert, so no duplicate
        /// check runs even when the flag is true.
        /// </summary>
        public FieldValueCollection(System.Collections.ICollection collection, bool checkDublicates)
        {
            if (collection == null)
                throw new ArgumentNullException("collection");
            this.checkDublicates = checkDublicates;
            foreach (object obj in collection)
                this.OnValidate(obj);
            this.InnerList.AddRange(collection);
        }

        public FieldValueCollection(System.Collections.ICollection collection)
            : this(collection, true)
        {
        }

        /// <summary>
        /// The serialized array can be longer than the element count, so it is trimmed to _count.
        /// For example, with 16 slots and _count 3, 13 trailing slots are removed before the list
        /// is set into CollectionBase's private field.
        /// </summary>
        private FieldValueCollection(SerializationInfo info, StreamingContext context)
        {
            Array array = info.GetValue("_items", typeof(object)) as Array;
            int size = (int)Convertion.Convert(info.GetValue("_count", typeof(string)), typeof(int));

            System.Reflection.FieldInfo f = typeof(CollectionBase).GetField("list", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            System.Collections.ArrayList list = new System.Collections.ArrayList(array);
            list.RemoveRange(size, list.Count - size);
            f.SetValue(this, list);
        }

        protected override void OnValidate(object element)
        {
            CheckCollectionItemType(element, typeof(FieldValue));
            base.OnValidate(element);
        }

        public bool CheckDublicates { get { return checkDublicates; } }

        /// <summary>
        /// With checks on, an entry that has both an empty name and a null value skips all checks,
        /// so blank entries may repeat. Otherwise the same instance or any case-insensitive name
        /// match throws. With checks off, names may repeat and lookups return the first match.
        /// </summary>
        protected override void OnInsert(int index, object value)
        {
            if (checkDublicates)
            {
                FieldValue info = value as FieldValue;
                if (String.IsNullOrEmpty(info.FieldName) && info.Value==null)
                    return;
                if (this.List.Contains(value))
                    throw new ArgumentException(this.GetType().ToString() + MultiLang.TR.Translate("AZA0rg-4", " cannot contain dublicates."));

                if (FindByFieldName(info.FieldName) != null)
                     throw new ArgumentException(MultiLang.TR.Translate("Amxp_w-459", "FieldValueCollection already contains element with FieldName = ") + info.FieldName.ToString() + ".");
            }
            base.OnInsert(index, value);
        }

        public int Add(FieldValue fieldValue)
        {
            return this.List.Add(fieldValue);
        }

        /// <summary>
        /// Goes through List, so the duplicate-name check applies when it is enabled.
        /// </summary>
        public int Add(string fieldName, object fieldValue)
        {
            FieldValue fv = new FieldValue();
            fv.FieldName = fieldName;
            fv.Value = fieldValue;

            return this.List.Add(fv);
        }

        public int IndexOf(FieldValue fieldValue)
        {
            return this.List.IndexOf(fieldValue);
        }

        public bool Contains(FieldValue fieldValue)
        {
            return this.List.Contains(fieldValue);
        }

        public bool ContainsField(string fieldName)
        {
            return FindByFieldName(fieldName) != null;
        }

        public void Remove(FieldValue fieldValue)
        {
            this.List.Remove(fieldValue);
        }

        public FieldValue this[int index]
        {
            get
            {
                return this.List[index] as FieldValue;
            }
        }

        /// <summary>
        /// Single pass, case-insensitive; the first match in list order wins.
        /// </summary>
        public FieldValue FindByFieldName(string fieldName)
        {
            if (this.Count == 0)
                return null;
            foreach (FieldValue fi in this)
                if (string.Equals(fi.FieldName, fieldName, StringComparison.OrdinalIgnoreCase))
                    return fi;
            return null;
        }

        /// <summary>
        /// The getter returns null both for a missing field and for a stored null.
        /// </summary>
        public object this[string fieldName]
        {
            get
            {
                foreach (FieldValue fv in this)
                    if (string.Equals(fv.FieldName, fieldName, StringComparison.OrdinalIgnoreCase))
                        return fv.Value;
                return null;
            }
            set
            {
                // Upsert: assigning ["Qty"] = 5 adds an entry when Qty is absent, and assigning 7
                // later updates that entry in place. Only the first matching entry is changed.
                foreach (FieldValue fv in this)
                    if (string.Equals(fv.FieldName, fieldName, StringComparison.OrdinalIgnoreCase))
                    {
                        fv.Value = value;
                        return;
                    }
                FieldValue fvNew = new FieldValue();
                fvNew.FieldName = fieldName;
                fvNew.Value = value;
                Add(fvNew);
            }
        }

        /// <summary>
        /// True when every value is null or prints as "", and also for an empty collection. Unlike
        /// CompareFields, a numeric 0 counts as a value.
        /// </summary>
        public bool IsEmptyAll
        {
            get
            {
                foreach (FieldValue val in this)
                {
                    if (val.Value == null || val.Value.ToString() == "")
                    {
                    }
                    else
                        return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Сравнение + восприятие пустоты, null и 0 как одного и того же.
        /// </summary>
        internal bool CompareFields(FieldValueCollection fields)
        {
            // The counts must match first. Each field of the argument is then found here by name.
            // A missing one passes only if its value is null, "", or a double, Int32 or decimal
            // zero. A present one compares with null read as "" using v1.Equals, so types must
            // match: null and "" are equal, but Int32 5 and "5" differ, as do null and 0.
            if (this.Count != fields.Count)
                return false;
            foreach (FieldValue fv in fields)
            {
                var fv2 = this.FindByFieldName(fv.FieldName);
                if (fv2 == null)
                {
                    if (fv.Value != null && fv.Value.ToString() != "" && !(fv.Value is double && (double)fv.Value==0.0) && !(fv.Value is Int32 && (Int32)fv.Value == 0) && !(fv.Value is decimal && (decimal)fv.Value == 0.0m))
                        return false;
                    continue;
                }
                object v1 = (fv2.Value == null) ? "" : fv2.Value;
                object v2 = (fv.Value == null) ? "" : fv.Value;
                if (!v1.Equals(v2))
                    return false;
            }
            // A field missing from the argument is allowed under the same rule.
            foreach (FieldValue fv in this)
            {
                if (fields.FindByFieldName(fv.FieldName) == null && fv.Value != null && fv.Value.ToString() != "" && !(fv.Value is double && (double)fv.Value==0.0) && !(fv.Value is Int32 && (Int32)fv.Value == 0) && !(fv.Value is decimal && (decimal)fv.Value == 0.0m))
                    return false;
            }
            return true;
        }
    }
}

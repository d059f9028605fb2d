/*
 * InvokeResult keeps named values in a synchronized, case-insensitive Hashtable, with the main
 * result stored under the empty-string key. Callers add, read, convert and remove entries by name,
 * and the typed getters pass the raw entries through Convertion. The XML constructor reads back
 * what WriteObjectData writes: the isDemo and wrapped attributes plus a Results node. Fields,
 * GetField and SetField expose the same table as dynamic fields, and GetField looks for a public
 * property of the same name first.
 */
#pragma warning disable 1591

using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Alnotor.DataCollection;
using Alnotor.DataCollection.Xml;

namespace Alnotor.Warehouse
{
    public class InvokeResult : IXmlSelfSerializable, IExpandable
    {
        /// <summary>
        /// Keys compare ordinally ignoring case, so "Total" and "total" are one entry, and access
        /// goes through the thread-safe wrapper.
        /// </summary>
        private Hashtable results = Hashtable.Synchronized(new Hashtable(StringComparer.OrdinalIgnoreCase));
        private bool isDemo;
        private bool wrapped;
        public InvokeResult()
        {
        }
        public InvokeResult(bool fResult)
            : this()
        {
            this.Result = fResult;
        }

        public Hashtable Results
        {
            get { return this.results; }
            // The setter stores the given table as is, so the replacement keeps whatever comparer
            // and wrapping the caller built it with.
            set { this.results = value; }
        }

        public void AddArg(string resultName, object argvalue)
        {
            // Index assignment adds or overwrites, so a repeated name replaces the earlier value.
            this.results[resultName] = argvalue;
        }
        public void RemoveArg(string resultName)
        {
            this.results.Remove(resultName);
        }

        public object GetArg(string resultName)
        {
            // A missing name yields null rather than an exception.
            return this.results[resultName];
        }

        public int GetInt(string resultName)
        {
            // The raw entry, which may be null, is converted and then unboxed to the requested
            // type.
            return (int)Convertion.Convert(results[resultName], typeof(int));
        }

        public float GetFloat(string resultName)
        {
            return (float)Convertion.Convert(results[resultName], typeof(float));
        }

        public double GetDouble(string resultName)
        {
            return (double)Convertion.Convert(results[resultName], typeof(double));
        }

        public string GetString(string resultName)
        {
            return Convertion.ToString(this.results[resultName]);
        }

        public bool Contains(string resultName)
        {
            return this.results.ContainsKey(resultName);
        }

        public int Count
        {
            get
            {
                return this.results.Count;
            }
        }

        public object this[string resultName]
        {
            get
            {
                return this.results[resultName];
            }
            set
            {
                this.results[resultName] = value;
            }
        }

        public object Result
        {
            get
            {
                // Because the main result is an ordinary entry, it is included in Count, GetArray
                // and Fields alongside the named entries.
                return this.results[string.Empty];
            }
            set
            {
                this.results[string.Empty] = value;
            }
        }

        public object[] GetArray()
        {
            var arr = new object[this.results.Count];
            int i = 0;
            // Array order follows the hashtable's enumeration order, not the order in which
            // entries were added.
            foreach (var val in this.results.Values)
            {
                arr[i] = val;
                i++;
            }
            return arr;
        }

        public bool IsDemo
        {
            get { return this.isDemo; }
            set { this.isDemo = value; }
        }

        public bool Wrapped
        {
            get { return this.wrapped; }
            set { this.wrapped = value; }
        }

        [NonSerialized]
        private Type thisType;

        public InvokeResult(XmlSerializationSchema schema, XmlSerializationFormatter formater)
        {
            // A missing attribute, or one that does not parse as a boolean, leaves the flag false.
            var isDemoStr = formater.ReadAttribute(schema, "isDemo", false);
            bool isDemoVal;
            if (!string.IsNullOrEmpty(isDemoStr) && bool.TryParse(isDemoStr, out isDemoVal))
                this.isDemo = isDemoVal;

            var wrappedStr = formater.ReadAttribute(schema, "wrapped", false);
            bool wrappedVal;
            if (!string.IsNullOrEmpty(wrappedStr) && bool.TryParse(wrappedStr, out wrappedVal))
                this.wrapped = wrappedVal;

            // Anything other than a Hashtable, including an absent node, ends in an empty table.
            this.results = formater.ReadNode(this, schema, "Results", false) as Hashtable;
            if (this.results == null)
            {
                this.results = Hashtable.Synchronized(new Hashtable(StringComparer.OrdinalIgnoreCase));
                return;
            }
            // The copy reapplies the case-insensitive comparer, so stored keys "A" and "a" would
            // collide here and the constructor throws.
            this.results = Hashtable.Synchronized(new Hashtable(this.results, StringComparer.OrdinalIgnoreCase));
        }

        public void WriteObjectData(XmlSerializationSchema schema, XmlSerializationFormatter formater)
        {
            formater.WriteAttribute(schema, "isDemo", this.isDemo);
            formater.WriteAttribute(schema, "wrapped", this.wrapped);
            // A plain copy of the current entries is written; the reader restores the comparer.
            formater.WriteNode(schema, "Results", new Hashtable(this.results), true);
        }

        [Intellisense(false)]
        public FieldValueCollection Fields
        {
            get
            {
                // A new collection is built on each call, so edits to it do not reach the table.
                var collection = new FieldValueCollection();
                foreach (string key in this.results.Keys)
                {
                    var fv = new FieldValue();
                    fv.FieldName = key;
                    fv.Value = this.results[key];
                    collection.Add(fv);
                }
                return collection;
            }
        }

        [Intellisense(false)]
        public PropertyInfo GetProperty(string propertyName, FieldInfoCollection declaredFields)
        {
            // No reflection metadata is offered for the entries.
            return null;
        }

        [Intellisense(false)]
        public PropertyInfo[] GetProperties(FieldInfoCollection declaredFields)
        {
            return null;
        }

        [Intellisense(false)]
        public object GetField(string fieldName)
        {
            if (this.thisType == null)
                this.thisType = GetType();

            // For example, GetField("count") matches the Count property and returns the entry
            // total, not an entry named "count"; the index-parameter check skips the indexer.
            var prop = thisType.GetProperty(fieldName, BindingFlags.IgnoreCase | BindingFlags.Public | BindingFlags.Instance);
            if (prop != null && prop.GetIndexParameters().Length == 0)
                return prop.GetValue(this, null);

            return this[fieldName];
        }

        [Intellisense(false)]
        public void SetField(string fieldName, object value)
        {
            // Unlike GetField, this always writes to the table, so SetField("isDemo", true) adds
            // an entry and leaves IsDemo unchanged.
            this[fieldName] = value;
        }
    }
}
#pragma warning restore 1591

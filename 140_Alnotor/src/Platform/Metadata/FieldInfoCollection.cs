/*
 * Stores field descriptions of type T in a list that rejects null items, items of other types and
 * replacement at an index. It finds items by field name, alias, uni or directory name, ignoring
 * case. It reads itself from XML by taking each node whose name ends in FieldInfo and keeping only
 * results that are T, and writes each item back as a FieldInfo node. It also lists its items as
 * FieldInfo, where an item that is not a FieldInfo comes out as null.
 */
#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;

using Alnotor.Warehouse;
using Alnotor.DataCollection.Xml;
using Alnotor.DataCollection;

#endregion

namespace Alnotor.Platform.Metadata
{
	public class FieldInfoCollection<T> : Alnotor.Warehouse.CollectionBase, IEnumerable<FieldInfo>, IXmlSelfSerializable where T : FieldInfoBase
    {
        public FieldInfoCollection()
            : base()
        {
        }

        public FieldInfoCollection(ICollection collection)
            : this()
        {
            if (collection == null)
                throw new ArgumentNullException("collection");
            // Each element is checked before the range is added, so one invalid element throws and
            // nothing is added.
            foreach (object o in collection)
                this.OnValidate(o);
            this.InnerList.AddRange(collection);
        }

        #region CollectionBase methods

        protected override void OnValidate(object element)
        {
            // Accepts T or any subclass of T; null or any other type throws an ArgumentException
            // naming the collection type, the element and T.
            if (element == null || !(typeof(T).IsAssignableFrom(element.GetType())))
                throw new ArgumentException(this.GetType().ToString() + " cannot contain '" + (element == null ? "<null>" : element.ToString()) + "'. It can only contain objects of " + typeof(T).FullName + " type");
            base.OnValidate(element);
        }

        /// <summary>
        /// Replacing an item throws, so items can only be added or removed.
        /// </summary>
        protected override void OnSet(int index, object oldValue, object newValue)
        {
            // currently not supported
            throw new NotSupportedException();
        }

        #endregion

        // redefined methods

        public int Add(T fieldInfo)
        {
            return List.Add(fieldInfo);
        }

        public int IndexOf(T fieldInfo)
        {
            return List.IndexOf(fieldInfo);
        }

        public bool Contains(T fieldInfo)
        {
            return List.Contains(fieldInfo);
        }

        public void Remove(T fieldInfo)
        {
            List.Remove(fieldInfo);
        }

        /// <summary>
        /// Read-only lookup that falls back from field name to alias to uni, and returns null when
        /// nothing matches.
        /// </summary>
        public T this[string fieldName]
        {
            get
            {
                return FindByFieldName(fieldName);
            }
        }

        // new methods

        /// <summary>
        /// Looks for field with a given name in a collection
        /// </summary>
        /// <param name="fieldName"></param>
        /// <returns></returns>
        public T FindByFieldName(string fieldName)
        {
            if (Count == 0)
                return default(T);

            // Three separate passes let a field-name match win over an alias match, and an alias
            // match over a uni match, wherever they sit in the list; for example, with item A
            // (Alias "Qty") before item B (FieldName "qty"), looking up "QTY" returns B.
            foreach (T fieldInfo in this)
                if (String.Equals(fieldInfo.FieldName, fieldName, StringComparison.OrdinalIgnoreCase))
                    return fieldInfo;

            foreach (T fieldInfo in this)
                if (String.Equals(fieldInfo.Alias, fieldName, StringComparison.OrdinalIgnoreCase))
                    return fieldInfo;

            foreach (T fieldInfo in this)
                if (String.Equals(fieldInfo.Uni, fieldName, StringComparison.OrdinalIgnoreCase))
                    return fieldInfo;

            return default(T);
        }
        
        public T FindByAlias(string alias)
        {
            if (Count == 0)
                return default(T);

            foreach (T fieldInfo in this)
                if (String.Equals(fieldInfo.Alias, alias, StringComparison.OrdinalIgnoreCase))
                    return fieldInfo;

            return default(T);
        }
        
        public T FindByUni(string uni)
        {
            if (Count == 0)
                return default(T);

            foreach (T fieldInfo in this)
                if (String.Equals(fieldInfo.Uni, uni, StringComparison.OrdinalIgnoreCase))
                    return fieldInfo;

            return default(T);
        }

        /// <summary>Retrieves fields with given directory name.</summary>
        public FieldInfoCollection<T> FindByDirName(string dirName)
        {
            // The result is a new collection holding the same item references in list order, and
            // it is empty rather than null when no item matches.
            var result = new FieldInfoCollection<T>();
            foreach(T fieldInfo in this)
            {
                if (String.Equals(fieldInfo.DirName, dirName, StringComparison.OrdinalIgnoreCase))
                    result.Add(fieldInfo);
            }
            return result;
        }
        
        public bool Contains(string fieldName)
        {
            // True when the field name, alias or uni of any item matches.
            return FindByFieldName(fieldName) != null;
        }

		/// <summary>
		/// Reads serializable data from an XML context
		/// </summary>
		/// <param name="schema"></param>
		/// <param name="formater"></param>
		public FieldInfoCollection(XmlSerializationSchema schema, XmlSerializationFormatter formater)
            :this()            
        {
            // Registers the entry name FieldInfo with type T in the schema before any node is
            // read.
            schema.AddEntry("FieldInfo", typeof(T), false);
            string nodeName;
            while (formater.PeekNode(out nodeName))
            {
                // Any node name ending in FieldInfo, in any case, is read (for example
                // DocumentFieldInfo or fieldinfo), and other nodes are skipped.
                if (nodeName.EndsWith("FieldInfo", StringComparison.InvariantCultureIgnoreCase))
                {
                    String pNodeName;
                    Object pObject;
                    if (formater.ReadNode(this, schema, out pNodeName, out pObject))
                    {
                        // A read object that is not T is dropped and not added.
                        if (pObject is T)
                            Add(pObject as T);
                    }
                }
                else
                    formater.Skip();
            }
        }


        public void WriteObjectData(XmlSerializationSchema schema, XmlSerializationFormatter formater)
        {

            // Each item is written under the name FieldInfo whatever its runtime type, and the
            // reading constructor accepts that name.
            foreach (Object fi in this)
                formater.WriteNode(schema, "FieldInfo", fi);
        }



        /// <summary>
        /// Wraps the untyped list enumerator so the collection can be walked as
        /// IEnumerable&lt;FieldInfo&gt;.
        /// </summary>
        IEnumerator<FieldInfo> IEnumerable<FieldInfo>.GetEnumerator()
        {
            return new FieldInfoEnumerator(this.List.GetEnumerator());
        }


        class FieldInfoEnumerator : IEnumerator<FieldInfo>
        {
            IEnumerator _enumerator;

            public FieldInfoEnumerator(IEnumerator enumerator)
            {
                _enumerator = enumerator;
            }

            #region IEnumerator<FieldInfo> Members

            public FieldInfo Current
            {
                // The as cast returns null for an item that is not a FieldInfo, while the
                // non-generic Current returns the item unchanged.
                get { return _enumerator.Current as FieldInfo;  }
            }

            #endregion

            #region IDisposable Members

            public void Dispose()
            {
                // The wrapped enumerator is disposed only when it implements IDisposable.
                if (_enumerator is IDisposable)
                    ((IDisposable)_enumerator).Dispose();
            }

            #endregion

            #region IEnumerator Members

            object IEnumerator.Current
            {
                get { return _enumerator.Current; }
            }

            public bool MoveNext()
            {
                return _enumerator.MoveNext();
            }

            public void Reset()
            {
                _enumerator.Reset();
            }

            #endregion
        }
    }
}

/*
 * Keeps an ordered list of DocumentDescription objects for COM and internal callers. Add, Insert
 * and the ICollection constructor check item types through OnValidate. Items can be added,
 * inserted internally, looked up by index and removed. Replacing an item in place throws.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Alnotor.DataCollection.MetaStructs;
using System.Runtime.InteropServices;

namespace Alnotor.Warehouse
{
    [Alnotor.DataCollection.EntityType(Alnotor.DataCollection.EntityTypeCode.Collection)]
    [ComVisible(true), System.Runtime.InteropServices.ProgId("Alnotor.Warehouse.DocumentDescriptionCollection")]
    [Guid("F6B173D2-D17F-431A-9B39-832EE061DAF3")]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class DocumentDescriptionCollection : BusinessObjectCollection
    {
        #region Member
        public DocumentDescriptionCollection()
        {
        }

        /// <summary>
        /// Every element is validated before any is added, so one wrong element throws and leaves
        /// the collection empty. The bulk add then goes to InnerList directly.
        /// </summary>
        public DocumentDescriptionCollection(ICollection collection)
        {
            if (collection == null)
                throw new ArgumentNullException("collection");
            foreach (object element in collection)
                OnValidate(element);
            InnerList.AddRange(collection);
        }

        /// <summary>
        /// Rebuilds the contents by writing a new ArrayList of the stored items into
        /// CollectionBase's private list field through reflection. These items do not pass through
        /// OnValidate.
        /// </summary>
        private DocumentDescriptionCollection(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {

            Array array = info.GetValue("_items", typeof(object)) as Array;
            int count = (int)Alnotor.DataCollection.Convertion.Convert(info.GetValue("_count", typeof(string)), typeof(int));
            System.Reflection.FieldInfo listFI = typeof(CollectionBase).GetField("list", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            listFI.SetValue(this, new ArrayList(array));
        }
        #endregion Member

        protected override void OnValidate(object element)
        {
            CheckCollectionItemType(element, typeof(DocumentDescription));
            base.OnValidate(element);
        }

        /// <summary>
        /// Assignment through an index is refused; to change an item, remove it and add or insert
        /// another.
        /// </summary>
        protected override void OnSet(int index, object oldValue, object newValue)
        {
            throw new NotSupportedException();
        }
        public int Add(DocumentDescription documentDescription)
        {

            return List.Add(documentDescription);
        }

        internal void IntInsert(int index, DocumentDescription documentDescription)
        {
            List.Insert(index, documentDescription);
        }

        public int IndexOf(DocumentDescription documentDescription)
        {
            return (List.IndexOf(documentDescription));
        }

        public bool Contains(DocumentDescription documentDescription)
        {
            return List.Contains(documentDescription);
        }

        public void Remove(DocumentDescription documentDescription)
        {
            List.Remove(documentDescription);
        }

        /// <summary>
        /// Hides the base indexer and is read-only. The as cast yields null for an element that is
        /// not a DocumentDescription.
        /// </summary>
        public new DocumentDescription this[int index]
        {
            get { return List[index] as DocumentDescription; }
        }
    }
}

namespace Alnotor.Warehouse
{

    using System;
    using System.Collections;
    using Alnotor.Collections;
	using Alnotor.DataCollection;
    using Alnotor.Reflect;
    using System.Xml.Serialization;

    /// <summary>
    /// RowCollection.
    /// </summary>
    [EntityType(EntityTypeCode.RowCollection)]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    [System.Runtime.InteropServices.ProgId("Alnotor.Warehouse.RowCollection")]
    public class RowCollection : BusinessObjectCollection, System.ComponentModel.ITypedList
    {
        /// <summary>
        /// Set only through InternalSetDocumentTable. It stays null for collections built by the
        /// public constructors until a table adopts them.
        /// </summary>
        private DocumentTable documentTable;

        /// <summary>
        /// ctor.
        /// </summary>
        public RowCollection() : base()
        { }

        /// <summary>
        /// RowCollection.
        /// </summary>
        /// <param name="collection">ICollection.</param>
        public RowCollection(System.Collections.ICollection collection)
        {
            // -----
            if (collection == null)
                throw new ArgumentNullException("collection");

            // -----
            foreach (object o in collection)
                OnValidate(o);
            // AddRange writes to InnerList directly, so OnInsert does not run. Rows added here
            // keep whatever document table they already had.
            InnerList.AddRange(collection);
        }

        /// <summary>
        /// This constructor is used only for deserialization and restores no state, so the document
        /// table starts null.
        /// </summary>
        private RowCollection(
            System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
        { }

        /// <summary>
        /// DocumentTable.
        /// </summary>
        public DocumentTable DocumentTable
        {
            get { return documentTable; }
        }

        /// <summary>
        /// Updates nested (children and below) rows after being added to table.
        /// </summary>
        /// <remarks>
        /// Usually called by <see cref="DocumentTable"/>. Not intended for
        /// general use. Do not use if unsure.
        /// </remarks>
        internal void InternalSetDocumentTable(DocumentTable documentTable)
        {
            // The collection is assigned first, so rows added later through OnInsert also pick up
            // the new table.
            this.documentTable = documentTable;
            // Every row already held is repointed, so no row keeps a reference to a previous
            // table.
            foreach (Row row in this)
                row.InternalSetDocumentTable(documentTable);
        }

        /// <summary>
        /// Row validation.
        /// </summary>
        /// <param name="element">Row.</param>
        protected override void OnValidate(object element)
        {
            // -----
            CheckCollectionItemType(element, typeof(Row));
            // The type check runs before the base validation, so anything that is not a Row is
            // rejected before the base class sees it.
            base.OnValidate(element);
        }

        /// <summary>
        /// Raises the <see cref="CollectionBase.OnInsert"/> event.
        /// </summary>
        /// <param name="index">The zero-based index at which to insert value.</param>
        /// <param name="value">The new value of the element at index.</param>
        protected override void OnInsert(int index, object value)
        {
            // -----
            Row row = value as Row;
            // The row is bound to the table before the base insert. The "as" cast is not
            // null-checked, so this relies on OnValidate having rejected non-Row values already.
            row.InternalSetDocumentTable(documentTable);

            // The base call comes last, so handlers in the base class see a row that is already
            // bound to this table.
            base.OnInsert(index, value);
        }

        /// <summary>
        /// Raises the <see cref="CollectionBase.OnSet"/> event.
        /// </summary>
        /// <param name="index">The zero-based index at which oldValue can be found.</param>
        /// <param name="oldValue">The value to replace with newValue.</param>
        /// <param name="newValue">The new value of the element at index.</param>
        protected override void OnSet(int index, object oldValue, object newValue)
        {
            // -----
            throw new NotSupportedException();
        }

        /// <summary>
        /// Добавить.
        /// </summary>
        /// <param name="row">Строка.</param>
        /// <returns>index.</returns>
        public int Add(Row row)
        {
            // -----
            return List.Add(row);
        }

        /// <summary>
        /// IndexOf.
        /// </summary>
        /// <param name="row">item.</param>
        /// <returns>int.</returns>
        public int IndexOf(Row row)
        {
            // -----
            return List.IndexOf(row);
        }

        /// <summary>
        /// Contains.
        /// </summary>
        /// <param name="row">item.</param>
        /// <returns>contains.</returns>
        public bool Contains(Row row)
        {
            // -----
            return List.Contains(row);
        }

        /// <summary>
        /// Remove.
        /// </summary>
        /// <param name="row">item.</param>
        public void Remove(Row row)
        {
            // -----
            List.Remove(row);
        }

        /// <summary>
        /// Item.
        /// </summary>
        /// <param name="index">index.</param>
        /// <returns>Row.</returns>
        public Row this[int index]
        {
            // -----
            get { return List[index] as Row; }
        }

        /// <summary>
        /// FindFirstByField.
        /// </summary>
        /// <param name="fieldName">fieldName.</param>
        /// <param name="value">value.</param>
        /// <returns>Row.</returns>
        public virtual Row FindFirstByField(string fieldName, object value)
        {
            // -----
            foreach (Row row in this)
            {
                // A row with no such field, or with a null value, takes the null branch below.
                object field = row.GetField(fieldName);
                if (field == null)
                {
                    // A missing or null field counts as a match for both a null value and an
                    // empty-string value. For example, value "" finds a row whose field is null.
                    if (value == null || value.ToString() == "")
                        return row;
                    else
                        continue;
                }
                else
                {
                    // Matching uses the boxed Equals, so no type conversion happens: an int 1 does
                    // not match a long 1.
                    if (field.Equals(value))
                        return row;
                    else
                        continue;
                }
            }

            // -----
            return null;
        }

		/// <summary>
		/// FindByField.
		/// </summary>
		/// <param name="fieldName">fieldName.</param>
		/// <param name="value">value.</param>
		/// <returns>RowCollection.</returns>
		public virtual RowCollection FindByField(string fieldName, object value)
		{
			// -----
			RowCollection result = new RowCollection();
			// Matching follows the same rules as FindFirstByField. The rows in the result are
			// shared, not copied. They are added through InnerList, so they keep their document
			// table.
			foreach (Row row in this)
			{
				// A missing or null field is treated like an empty value.
				object field = row.GetField(fieldName);
				if (field == null)
				{
					// A null or empty-string search value also selects rows whose field is null.
					if (value == null || value.ToString() == string.Empty)
						result.InnerList.Add(row);
					else
						continue;
				}
				else
				{
					// Uses the same type-strict Equals rule as FindFirstByField.
					if (field.Equals(value))
						result.InnerList.Add(row);
					else
						continue;
				}
			}

			// -----
			return result;
		}

        /// <summary>
        /// Find.
        /// </summary>
        /// <param name="fieldName">fieldName.</param>
        /// <param name="value">value.</param>
        /// <returns>Row.</returns>
        public Row Find(string fieldName, object value)
        {
            // -----
            return FindFirstByField(fieldName, value);
        }

        /// <summary>
        /// Загрузить строки, при необходимости запросить их с сервера.
        /// </summary>
        /// <returns>Строки.</returns>
        public virtual RowCollection Pump()
        {
            // -----
            return this;
        }

        /// <summary>
        /// GetItemProperties.
        /// </summary>
        /// <param name="listAccessors">listAccessors.</param>
        /// <returns>PropertyDescriptorCollection.</returns>
        public System.ComponentModel.PropertyDescriptorCollection GetItemProperties(
            System.ComponentModel.PropertyDescriptor[] listAccessors)
        {
            // -----
            if (documentTable == null)
                return null;
            // Property descriptors come from the owning table. While the collection is unbound,
            // the method returns null.
            return documentTable.GetProperties();
        }

        /// <summary>
        /// GetListName.
        /// </summary>
        /// <param name="listAccessors">listAccessors.</param>
        /// <returns>PropertyDescriptorCollection.</returns>
        public string GetListName(
            System.ComponentModel.PropertyDescriptor[] listAccessors)
        {
            // -----
            if (documentTable == null)
                return "(unknown)";
            // The list is named after the owning table. While unbound, the method returns
            // "(unknown)".
            return documentTable.Name;
        }
    }
}

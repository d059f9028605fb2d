/*
 * Keeps PrinterMapping objects in a CollectionBase list that rejects items failing the type check
 * and entries already held, and refuses replacement by index. Unlike PrinterCollection, it checks
 * no key field, so mappings are told apart only by Equals. Each Find method filters on one field
 * into a fresh collection, and the calls can be chained to combine filters.
 */
#region Using directives

using System;
using System.Collections;
using System.Runtime.Serialization;
using System.Collections.Generic;
using System.Runtime.InteropServices;

#endregion

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Represents a collection of PrinterMappings.
	/// <seealso cref="PrinterMapping"/>
	/// </summary>
	[Alnotor.DataCollection.EntityType(Alnotor.DataCollection.EntityTypeCode.Collection)]
    [ProgId("Alnotor.Warehouse.PrinterMappingCollection")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(false)]
    public class PrinterMappingCollection : BusinessObjectCollection
	{
		#region [ Constructors ]

        /// <summary>
        /// Represents a collection of PrinterMappings.
        /// <seealso cref="PrinterMapping"/>
        /// </summary>
        public PrinterMappingCollection() 
        {
        }

        /// <summary>
        /// Validates every element before adding any, so one bad element leaves the collection
        /// empty. InnerList.AddRange skips OnInsert, so the duplicate check does not run for these
        /// elements.
        /// </summary>
        public PrinterMappingCollection(ICollection collection)
        {
            if (collection == null)
                throw new ArgumentNullException("collection");

            foreach (object e in collection)
            {
                OnValidate(e);
            }

            this.InnerList.AddRange(collection);
        }

        /// <summary>
        /// Restores the contents by setting CollectionBase's private "list" field through
        /// reflection to an ArrayList built from the "_items" array, without OnValidate or
        /// OnInsert.
        /// </summary>
        private PrinterMappingCollection(SerializationInfo info, StreamingContext context)
        {
            Array items = info.GetValue("_items", typeof(object)) as Array;
            int count = (int)Alnotor.DataCollection.Convertion.Convert(info.GetValue("_count", typeof(string)), typeof(int));

            System.Reflection.FieldInfo listField = typeof(CollectionBase)
                .GetField("list", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            listField.SetValue(this, new ArrayList(items));
        }

		#endregion

		#region [ Collection members ]

        protected override void OnValidate(object element)
        {
            this.CheckCollectionItemType(element, typeof(PrinterMapping));
            base.OnValidate(element);
        }

        protected override void OnInsert(int index, object value)
        {
            // Only an entry equal by Equals to one already held is rejected; no mapping field is
            // compared.
            if (this.List.Contains(value))
                throw new System.ArgumentException(this.GetType().ToString() + MultiLang.TR.Translate("AZA0rg-4", " cannot contain dublicates."));

            base.OnInsert(index, value);
        }

        /// <summary>
        /// Always throws, and the typed indexer has only a getter, so an entry is changed by Remove
        /// and then Add.
        /// </summary>
        protected override void OnSet(int index, object oldValue, object newValue)
        {
            throw new System.NotSupportedException();
        }

        public int Add(PrinterMapping printerMapping)
        {
            return this.List.Add(printerMapping);
        }


        public int IndexOf(PrinterMapping printerMapping)
        {
            return this.List.IndexOf(printerMapping);
        }

        public bool Contains(PrinterMapping printerMapping)
        {
            return this.List.Contains(printerMapping);
        }

        /// <summary>
        /// CollectionBase throws ArgumentException when the mapping is not in the list.
        /// </summary>
        public void Remove(PrinterMapping printerMapping)
        {
            this.List.Remove(printerMapping);
        }

		public PrinterMapping this[int index]
		{
			get { return List[index] as PrinterMapping; }
		}

		#endregion
        
        /// <summary>
        /// Matches by exact, case-sensitive comparison. Filters can be chained, so
        /// FindByWarehouseId("W1").FindByUserName("u") keeps only mappings with both values. The
        /// result holds the same mapping objects, and each match goes through Add, so OnInsert runs
        /// for it.
        /// </summary>
        public PrinterMappingCollection FindByWarehouseId(string warehouseId)
        {
            if (this.Count == 0) return new PrinterMappingCollection();

            PrinterMappingCollection find = new PrinterMappingCollection();

            foreach (PrinterMapping o in this)
            if (o.WarehouseId == warehouseId) find.Add(o);

            return find;
        }

        public PrinterMappingCollection FindByDocumentTypeName(string documentTypeName)
        {
            if (this.Count == 0) return new PrinterMappingCollection();

            PrinterMappingCollection find = new PrinterMappingCollection();

            foreach (PrinterMapping o in this)
            if (o.DocumentTypeName == documentTypeName) find.Add(o);

            return find;
        }

        public PrinterMappingCollection FindByPrinterId(string printerId)
        {
            if (this.Count == 0) return new PrinterMappingCollection();

            PrinterMappingCollection find = new PrinterMappingCollection();

            // A null printerId matches mappings whose PrinterId is null, and no match gives an
            // empty collection, not null.
            foreach (PrinterMapping o in this)
            if (o.PrinterId == printerId) find.Add(o);

            return find;
        }

        public PrinterMappingCollection FindByUserName(string userName)
        {
            if (this.Count == 0) return new PrinterMappingCollection();

            PrinterMappingCollection find = new PrinterMappingCollection();

            foreach (PrinterMapping o in this)
            if (o.UserName == userName) find.Add(o);

            return find;
        }
    }
}

/*
 * Keeps Printer objects in a CollectionBase list that rejects items failing the type check,
 * repeated entries and repeated Ids, and refuses replacement by index. Add goes through
 * CollectionBase, which runs OnValidate and then OnInsert. The Find methods scan linearly and
 * return either the first match or a new collection holding the same instances.
 */
#region Using directives

using System;
using System.Collections;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;

#endregion

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Represents a collection of Printers.
	/// <seealso cref="Printer"/>
	/// </summary>
	[Alnotor.DataCollection.EntityType(Alnotor.DataCollection.EntityTypeCode.Collection)]
    [ProgId("Alnotor.Warehouse.PrinterCollection")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
	public class PrinterCollection : BusinessObjectCollection
	{
		#region [ Constructors ]

        /// <summary>
        /// Represents a collection of Printers.
        /// <seealso cref="Printer"/>
        /// </summary>
        public PrinterCollection() 
        {
        }

        /// <summary>
        /// Every element is validated before any is added, so one bad element leaves the collection
        /// empty. AddRange on InnerList does not run OnInsert, so the duplicate and Id checks do
        /// not apply to these elements.
        /// </summary>
        public PrinterCollection(ICollection collection)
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
        /// Rebuilds the contents by setting CollectionBase's private "list" field through
        /// reflection to an ArrayList of the "_items" array. No OnValidate or OnInsert runs for
        /// restored items.
        /// </summary>
        private PrinterCollection(SerializationInfo info, StreamingContext context)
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
            this.CheckCollectionItemType(element, typeof(Printer));
            base.OnValidate(element);
        }

        protected override void OnInsert(int index, object value)
        {
            // Contains compares by Equals, so an entry already held is rejected before the Id
            // check.
            if (this.List.Contains(value))
                throw new System.ArgumentException(this.GetType().ToString() + MultiLang.TR.Translate("AZA0rg-4", " cannot contain dublicates."));

            // OnValidate has already run on CollectionBase's add path. If the list holds a printer
            // with Id "7", adding another printer with Id "7" throws ArgumentException.
            Printer printer = value as Printer;

            // Строгая идентификация записи по Id
            if (this.FindById(printer.Id) != null)
                throw new System.ArgumentException(
                    MultiLang.TR.Translate("AmyO9A-472", "PrinterCollection already contains element with Id = ")
                    + printer.Id.ToString() + MultiLang.TR.Translate("AmyO3Q-470", "."));

            base.OnInsert(index, value);
        }

        protected override void OnSet(int index, object oldValue, object newValue)
        {
            // Replacement through the IList indexer always throws, and the typed indexer has only
            // a getter, so an entry is changed by Remove and then Add.
            throw new System.NotSupportedException();
        }

        public int Add(Printer printer)
        {
            return this.List.Add(printer);
        }


        public int IndexOf(Printer printer)
        {
            return this.List.IndexOf(printer);
        }

        public bool Contains(Printer printer)
        {
            return this.List.Contains(printer);
        }

        public void Remove(Printer printer)
        {
            // CollectionBase throws ArgumentException when the printer is not in the list.
            this.List.Remove(printer);
        }

		public Printer this[int index]
		{
			get { return List[index] as Printer; }
		}

		#endregion

        /// <summary>
        /// Returns the first printer whose Id equals id by ordinal comparison, or null; a null id
        /// matches a printer whose Id is null.
        /// </summary>
        public Printer FindById(string id)
        {
            if (this.Count == 0) return null;

            foreach (Printer o in this)
            if (o.Id == id) return o;

            return null;
        }

        public PrinterCollection FindByConnectionString(string connectionString)
        {
            // The result holds the same Printer objects, so edits made through it change this
            // collection's items. No match gives an empty collection, not null.
            if (this.Count == 0) return new PrinterCollection();

            PrinterCollection find = new PrinterCollection();

            foreach (Printer o in this)
            if (o.ConnectionString == connectionString) find.Add(o);

            return find;
        }

        public PrinterCollection FindByPrinterName(string printerName)
        {
            if (this.Count == 0) return new PrinterCollection();

            PrinterCollection find = new PrinterCollection();

            foreach (Printer o in this)
            if (o.PrinterName == printerName) find.Add(o);

            return find;
        }
    }
}

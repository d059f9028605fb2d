/*
 * Holds Cell objects in a typed collection that rejects non-Cell items, the same instance twice
 * and a second cell with an equal barcode, and it refuses to replace an element in place. Lookups
 * scan the list linearly by exact barcode, by name, by description or by barcode template. In a
 * template lookup, a stored cell's barcode acts as a template, and an incoming barcode that
 * matches it produces a new cell built from the parsed values. The deserialization constructor
 * puts the saved items straight into the base class's private list through reflection.
 */
using System;
using System.Collections;

using MultiLang;

using Alnotor.DataCollection;
using WhereilsService;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Summary description for CellCollection.
	/// </summary>
    [EntityType(EntityTypeCode.Collection)]
    [ComVisible(true)]
    [ProgId("Alnotor.Warehouse.CellCollection")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class CellCollection : BusinessObjectCollection
	{
		public CellCollection():base()
		{
		}
		/// <summary>
		/// Every element is validated before any is added, so a single non-Cell leaves the
		/// collection empty. Adding through InnerList does not go through OnInsert.
		/// </summary>
		public CellCollection(ICollection collection)
		{
			if (collection == null)
				throw new ArgumentNullException("collection");
			foreach (object element in collection)
				OnValidate(element);
			this.InnerList.AddRange(collection);
		}
		private CellCollection(SerializationInfo info, StreamingContext context)
		{
			Array _items = info.GetValue("_items", typeof(object)) as Array;
			int _count =  (int)Convertion.Convert(info.GetValue("_count", typeof(string)), typeof(int));
			// The saved items array is wrapped in a new ArrayList and written into
			// CollectionBase's private "list" field, because the base class offers no setter for
			// it.
			FieldInfo field = typeof(System.Collections.CollectionBase).GetField("list", BindingFlags.NonPublic | BindingFlags.Instance);
            field.SetValue(this,new ArrayList(_items));
		}

		protected override void OnValidate(object element)
		{
			CheckCollectionItemType(element, typeof(Cell));
			base.OnValidate(element);
		}

		protected override void OnInsert(int index, object value)
		{
			// Insertion first rejects the same instance already present, then any other cell with
			// an equal barcode. FindByBarcode compares with ==, so two null barcodes also count as
			// equal.
			if (List.Contains(value))
				throw new ArgumentException(this.GetType().ToString()+ TR.Translate("AZA0rg-4"," cannot contain dublicates."));

			Cell t = value as Cell;
			if (FindByBarcode(t.Barcode) != null)
			{
                string msg = String.Format("CellCollection already contains element with Barcode = '{0}'", t.Barcode);
				throw new ArgumentException(msg);
			}

			base.OnInsert(index, value);
		}

		protected override void OnSet(int index, object oldValue, object newValue)
		{
			// Prevents updating an element...
			throw new NotSupportedException();
		}

		public int Add(Cell cell)
		{
			return List.Add(cell);
		}
		public int IndexOf(Cell cell)
		{
			return List.IndexOf(cell);
		}
		public bool Contains(Cell cell)
		{
			return List.Contains(cell);
		}
		public void Remove(Cell cell)
		{
			List.Remove(cell);
		}
		public Cell this[int index] 
		{
			get { return List[index] as Cell; }
		}


		public Cell FindByBarcode(string barcode)
		{
			if (this.Count == 0)
				return null;
            foreach (Cell c in this)
				if (c.Barcode == barcode)
					return c;

			return null;
		}
        /// <summary>
        /// Scans in order. An exact barcode match returns the stored cell at once. A cell whose Id
        /// equals the input is remembered, but scanning continues. The first stored barcode that
        /// parses as a template and matches the input yields a new Cell with the input barcode,
        /// each parsed value set as a field and substituted for its {key} placeholder in the name;
        /// for example, name "Row {r}" with r=5 gives "Row 5". If no template matches, the
        /// remembered Id match or null is returned.
        /// </summary>
        public Cell FindByBarcodeTemplate(string barcode)
        {
            if (this.Count > 0)
            {
                
                Cell tempCell = null;
                foreach (Cell c in this)
                {

                    if (c.Barcode == barcode)
                        return c;
                    if (c.Id == barcode)
                        tempCell = c;
                    TemplateDescription desc = TemplateParser.ProcessTemplate(c.Barcode);
                    if (desc == null)
                        continue;
                    
                    ParsingResult er = TemplateParser.Parse(barcode, desc);
                    if (er == null)
                        continue;
                    tempCell = new Cell();
                    tempCell.Barcode = barcode;
                    string name = c.Name;
                    foreach (string key in er.Values.Keys)
                    {
                        name = name.Replace("{" + key + "}", er.Values[key]);
                        tempCell.SetField(key, er.Values[key]);
                    }
                    tempCell.Name = name;
                    return tempCell;
                }
                return tempCell;
               
            }
            return null;
        }
		/// <summary>
		/// Always returns a new collection, empty when nothing matches, so callers need no null
		/// check.
		/// </summary>
		public CellCollection FindByName(string name)
		{
			if (this.Count == 0)
				return new CellCollection();
			CellCollection res = new CellCollection();

			foreach (Cell c in this)
				if (c.Name == name)
					res.Add(c);

			return res;
		}
		public CellCollection FindByDescription(string description)
		{
			if (this.Count == 0)
				return new CellCollection();

			CellCollection res = new CellCollection();

			foreach (Cell c in this)
				if (c.Description == description)
					res.Add(c);
					
			return res;
		}
	}
}

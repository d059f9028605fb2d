using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Alnotor.DataCollection;
using Alnotor.DataCollection.Xml;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Reflection;
using Alnotor.Barcoding;
using MultiLang;

namespace Alnotor.Warehouse
{
    /// <summary>
	/// A collection of pallets.
	/// </summary>
	[EntityType(EntityTypeCode.Collection)]
    [ComVisible(true)]
    [ProgId("Alnotor.Warehouse.PalletCollection")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
	public class PalletCollection : BusinessObjectCollection
	{
        /// <summary>
        /// Creates an empty collection with the default capacity.
        /// </summary>
        public PalletCollection() { }

        /// <summary>
        /// Copies all the elements from the specified collection to the new collection.
        /// </summary>
        /// <param name="collection">Pallet collection</param>
        public PalletCollection(ICollection collection)
        {
            // All items are validated before any is added. Items added here skip the
            // duplicate-barcode check.
            if (collection == null)
                throw new System.ArgumentNullException("collection");
            // Validate each element of the collection.
            foreach (object item in collection)
                OnValidate(item);
            // Add the collection.
            this.InnerList.AddRange(collection);        
        }
        /// <summary>
        /// Cannot override ISerializable, cause here we dealing with Collection.
        /// so implementing serialring constructor.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        private PalletCollection(SerializationInfo info,
            StreamingContext context)
        {
            // Writes the items straight into CollectionBase's private "list" field, bypassing
            // OnValidate and OnInsert. This relies on that private field name.
            Array a = info.GetValue("_items", typeof(object)) as Array;
            int _count = (int)Convertion.Convert(info.GetValue("_count", typeof(string)), typeof(int));
            System.Reflection.FieldInfo fi = typeof(CollectionBase).GetField("list", BindingFlags.NonPublic | BindingFlags.Instance);
            fi.SetValue(this, new ArrayList(a));
        }

        protected override void OnValidate(object element)
        {
            // Only Pallet instances may be stored.
            CheckCollectionItemType(element, typeof(Pallet));
            base.OnValidate(element);
        }
		protected override void OnInsert(int index, object value)
		{
            if (List.Contains(value))
                throw new ArgumentException(this.GetType().ToString() + TR.Translate("AZA0rg-4", " cannot contain dublicates."));
            Pallet pallet = value as Pallet;
            // Barcodes are unique within the collection, exact match. A second pallet with a null
            // barcode is also rejected.
            if (this.FindByBarcode(pallet.Barcode) != null)
                throw new System.ArgumentException("PalletCollection already contains element with Barcode = "+pallet.Barcode+".");
			
            base.OnInsert(index, value);
		}
        protected override void OnSet(int index, object oldValue, object newValue)
        {
            // Replacing through the list is not allowed, so the uniqueness check on insert cannot
            // be bypassed.
            throw new System.NotSupportedException();
        }

		/// <summary>
		/// Adds pallet to the collection
		/// </summary>
		/// <param name="pallet">pallet to insert to collection</param>
		public int Add(Pallet pallet)
		{
			return List.Add(pallet);
		}

		/// <summary>
		/// Get the index of pallet in the collection.
		/// </summary>
		/// <param name="pallet">pallet to find</param>
        /// <returns>Zero-based index of inserted pallet. -1 if no such object</returns>
		public int IndexOf(Pallet pallet)
		{
			return List.IndexOf(pallet);
		}
		
		/// <summary>
		/// Checks whether the collection contains the pallet.
		/// </summary>
		/// <param name="pallet">pallet to find</param>
        /// <returns>true if pallet match collection member, false otherwise</returns>
		public bool Contains(Pallet pallet)
		{
			return List.Contains(pallet);
		}
			
		/// <summary>
		/// Remove a pallet from the collection.
		/// </summary>
		/// <param name="pallet">pallet object to remove</param>
		public void Remove(Pallet pallet)
		{
			List.Remove(pallet);
		}

		/// <summary>
		///This property is an indexer for the PalletCollection class.
		///If no pallet is found, this member returns null.
		/// </summary>
		public Pallet this[int index]
		{
            get { return List[index] as Pallet; }

			// Indexer is read-only.
		}
		
        /// <summary>
        /// Find pallet by barcode. Value is unique.
        /// </summary>
        /// <param name="barcode">Value to search</param>
        /// <returns></returns>
        public Pallet FindByBarcode(string barcode)
        {
            if (this.Count == 0)
                return null;
            foreach (Pallet item in this)
                if (item.Barcode == barcode)
                    return item;
            return null;
        }

        /// <summary>
        /// Find pallets by templates.
        /// </summary>
        /// <param name="barcode">Value to search</param>
        /// <returns></returns>
        internal Pallet FindByBarcodeTemplate(string barcode)
        {
            // Here each stored pallet's barcode is a template, not a code. The first template that
            // parses the scanned code wins, so the order of the collection matters.
            foreach (Pallet pallet in this.List)
            {
                TemplateDescription td = TemplateParser.ProcessTemplate(pallet.Barcode);
                if (td == null)
                    continue;
                ParsingResult pr = TemplateParser.Parse(barcode, td);
                if (pr == null)
                    continue;
                // Returns a new pallet that is not added to any collection. DefinedFields is
                // copied before Barcode so the EAN128 parse runs.
                Pallet ppp = new Pallet();
                ppp.DefinedFields = pallet.DefinedFields;
                ppp.Barcode = barcode;
                foreach (String ss in pr.Values.Keys)
                    ppp.Fields[ss] = pr.Values[ss];
                return ppp;
            }
            return null;
        }
    }
}

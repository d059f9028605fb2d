using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Alnotor.DataCollection;
using Alnotor.DataCollection.Xml;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Reflection;
using MultiLang;
namespace Alnotor.Warehouse
{
    [EntityType(EntityTypeCode.Collection)]
    [ComVisible(true)]
    [ProgId("Alnotor.Warehouse.PackingCollection")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    /// <summary>
	/// A collection of packings.
	/// </summary>
	public class PackingCollection : BusinessObjectCollection
	{
        public PackingCollection() { }
        /// <summary>
        /// Every item is validated before any is added, so a bad item leaves the new collection
        /// empty. Items added here skip the duplicate and Id checks in OnInsert.
        /// </summary>
        public PackingCollection(ICollection collection)
        {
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
        private PackingCollection(SerializationInfo info,
            StreamingContext context)
        {
            // Restores the items straight into CollectionBase's private "list" field, bypassing
            // OnValidate and OnInsert. This relies on that private field name.
            Array a = info.GetValue("_items", typeof(object)) as Array;
            int _count = (int)Convertion.Convert(info.GetValue("_count", typeof(string)), typeof(int));
            System.Reflection.FieldInfo fi = typeof(CollectionBase).GetField("list", BindingFlags.NonPublic | BindingFlags.Instance);
            fi.SetValue(this, new ArrayList(a));
        }

        protected override void OnValidate(object element)
        {
            // Only Packing instances may be stored.
            CheckCollectionItemType(element, typeof(Packing));
            base.OnValidate(element);
        }
		protected override void OnInsert(int index, object value)
		{
            // The same instance may not be added twice.
            if (List.Contains(value))
                throw new ArgumentException(this.GetType().ToString() + TR.Translate("AZA0rg-4"," cannot contain dublicates."));
			Packing packing = value as Packing;
            // An Id is required, because FindById and the uniqueness rule below depend on it.
            if (string.IsNullOrEmpty(packing.Id))
                throw new ArgumentException(TR.Translate("AmyPTQ-476","Packing Id cannot be null or empty."));
            // Ids are unique within the collection. Matching is an exact, case-sensitive
            // comparison.
            if (this.FindById(packing.Id) != null)
                throw new System.ArgumentException(TR.Translate("AmyPQA-475","PackingCollection already contains element with Id = ")+packing.Id+".");
            
            base.OnInsert(index, value);
		}
        protected override void OnSet(int index, object oldValue, object newValue)
        {
            // Assigning through the list is not allowed, so the uniqueness checks on insert cannot
            // be bypassed. The public indexer is read-only too.
            throw new System.NotSupportedException();
        }

		/// <summary>
		/// Adds packing to the collection
		/// </summary>
		/// <param name="packing">packing to insert to collection</param>
		public int Add(Packing packing)
		{
			return List.Add(packing);
		}

		/// <summary>
		/// Get the index of packing in the collection.
		/// </summary>
		/// <param name="packing">packing to find</param>
        /// <returns>Zero-based index of inserted packing. -1 if no such object</returns>
		public int IndexOf(Packing packing)
		{
			return List.IndexOf(packing);
		}
		
		/// <summary>
		/// Checks whether the collection contains the packing.
		/// </summary>
		/// <param name="packing">packing to find</param>
        /// <returns>true if packing match collection member, false otherwise</returns>
		public bool Contains(Packing packing)
		{
			return List.Contains(packing);
		}

		/// <summary>
		/// Remove a packing from the collection.
		/// </summary>
		/// <param name="packing">packing object to remove</param>
		public void Remove(Packing packing)
		{
			List.Remove(packing);
		}

		/// <summary>
		///This property is an indexer for the packingCollection class.
		///If no packing is found, this member returns null.
		/// </summary>
		public Packing this[int index]
		{
			// Returns null only when the item is not a Packing. An index out of range still
			// throws.
			get { return List[index] as Packing; }

			// Indexer is read-only.
		}
		
        /// <summary>
        /// Find packing by name.
        /// </summary>
        /// <param name="name">Value to search</param>
        /// <returns></returns>
        public PackingCollection FindByName(string name)
        {
            // Every Find method returns a new collection and never null, so callers can check
            // Count.
            if (this.Count == 0)
                return new PackingCollection();
            PackingCollection nbc = new PackingCollection();
            foreach (Packing item in this)
                if (item.Name == name)
                    nbc.Add(item);
            return nbc;
        }
        
		/// <summary>
        /// Find packing by weight
        /// </summary>
        /// <param name="selfWeight">Value to search</param>
        /// <returns></returns>
        public PackingCollection FindBySelfWeight(double selfWeight)
        {
            if (this.Count == 0)
                return new PackingCollection();
            PackingCollection nbc = new PackingCollection();
            foreach (Packing item in this)
                if (item.SelfWeight == selfWeight)
                    nbc.Add(item);
            return nbc;
        }
        
        /// <summary>
		/// Find packing by volume
		/// </summary>
		/// <param name="selfVolume">Value to search</param>
		/// <returns></returns>
        public PackingCollection FindBySelfVolume(double selfVolume)
        {
            if (this.Count == 0)
                return new PackingCollection();
            PackingCollection nbc = new PackingCollection();
            foreach (Packing item in this)
                if (item.SelfVolume == selfVolume)
                    nbc.Add(item);
            return nbc;
        }

        /// <summary>
        /// Find packing by units quantity.
        /// </summary>
        /// <param name="unitsQuantity">Value to search</param>
        /// <returns></returns>
        public PackingCollection FindByUnitsQuantity(double unitsQuantity)
        {
            if (this.Count == 0)
                return new PackingCollection();
            PackingCollection nbc = new PackingCollection();
            foreach (Packing item in this)
                if (item.UnitsQuantity == unitsQuantity)
                    nbc.Add(item);
            return nbc;
        }

        /// <summary>
        /// Find packing by barcode.
        /// </summary>
        /// <param name="barcode">Value to search</param>
        /// <returns></returns>
        public PackingCollection FindByBarcode(string barcode)
        {
            if (this.Count == 0)
                return new PackingCollection();
            PackingCollection nbc = new PackingCollection();
            foreach (Packing item in this)
                if (item.Barcode == barcode)
                    nbc.Add(item);
            return nbc;
        }

        /// <summary>
        /// Find packing by id. Value is unique.
        /// </summary>
        /// <param name="id">Value to search</param>
        /// <returns></returns>
        public Packing FindById(string id)
        {
            if (this.Count == 0)
                return null;
            foreach (Packing item in this)
                if (item.Id == id)
                    return item;
            return null;
        }

        /// <summary>
		/// Find packing by marking.
		/// </summary>
		/// <param name="marking">Value to search</param>
		/// <returns></returns>
        public PackingCollection FindByMarking(string marking)
        {
            if (this.Count == 0)
                return new PackingCollection();
            PackingCollection nbc = new PackingCollection();
            foreach (Packing item in this)
                if (item.Marking == marking)
                    nbc.Add(item);
            return nbc;
        }
	}
}

/*
 * Keyed collection of CashRegister objects built on ThreadSafeCollection. It offers lookup by Id
 * or by exact name, and it throws when an inserted register's Id is already found. It serializes
 * as an item array plus a count, and on load it rebuilds its list by reflection.
 */
using System;
using System.Reflection;
using System.Collections;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;

using Alnotor.DataCollection;
using Alnotor.Collections;

namespace Alnotor.Warehouse
{
	[ProgId("Alnotor.Warehouse.CashRegisterCollection")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [EntityType(EntityTypeCode.Collection)]
	[LocalizedName("CashRegister[]", "")]
	public class CashRegisterCollection : ThreadSafeCollection<CashRegister>, ISerializable
	{
		public CashRegisterCollection()
		{
		}

		private CashRegisterCollection(SerializationInfo info, StreamingContext context)
		{
			Array arr = info.GetValue("_items", typeof(object)) as Array;
			int cnt = (int)Alnotor.DataCollection.Convertion.Convert(info.GetValue("_count", typeof(string)), typeof(int));

			// Initializing collection's item list fields
			System.Reflection.FieldInfo fieldInfo = typeof(CollectionBase).GetField("list",
				BindingFlags.Instance |
				BindingFlags.NonPublic);

			// Replaces the list field declared on CollectionBase with a new ArrayList copied from
			// the saved array. Items are therefore restored without passing through OnInsert and
			// its Id check.
			fieldInfo.SetValue(this, new ArrayList(arr));
		}

		#region ISerializable Members

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("_items", this.ToArray());
			info.AddValue("_count", this.Count);
		}

		#endregion

        protected override void OnInsert(int index, CashRegister obj)
        {									   
            base.OnInsert(index, obj);			   

            // Runs after base.OnInsert. It throws ArgumentException whenever FindById returns a
            // register with the same Id; two null Ids count as equal.
            if (FindById(obj.Id) != null)
    	        throw new ArgumentException("CashRegisterCollection already contains element with Id = " + obj.Id + ".");
        }

		/// <summary>
		/// Find CashRegister by key attribute
		/// </summary>
		/// <returns>CashRegister object or null</returns>
		public CashRegister FindById(string id)
		{
			if (this.Count == 0) return null;
		
			foreach (CashRegister obj in this)
			{
				// Ordinal, case-sensitive comparison; the first match in enumeration order is
				// returned.
				if (obj.Id == id)
					return obj;
			}
			return null;
		}

		/// <summary>
		/// Finds ККМ by Name attribute
		/// </summary>
		/// <param name="cashRegisterName">Имя ККМ для поиска</param>
		/// <returns>Collection of finded entities</returns>
		public CashRegisterCollection FindByCashRegisterName(string cashRegisterName)
		{
			// Returns a new collection, empty when nothing matches. It holds references to the
			// same CashRegister instances, so edits through it change the registers in this
			// collection.
			CashRegisterCollection found = new CashRegisterCollection();
			if (this.Count == 0) return found;
		
			foreach (CashRegister item in this)
			{
				if (item.CashRegisterName == cashRegisterName)
					found.Add(item);
			}
			return found;
		}
    }
}

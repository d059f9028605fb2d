/*
 * Describes a unit with a name, a weight flag, a quantity and a string id marked as the primary
 * key, with custom serialization. Each property setter stores a new value only when it differs
 * from the old one and then calls an empty virtual hook that subclasses can override.
 * Serialization writes only the fields that are set, and the matching constructor reads back
 * whichever ones it finds.
 */
using System;
using System.Collections;
using System.ComponentModel.DataAnnotations;
using Alnotor.DataCollection;
using Alnotor.DataCollection.DataAccess;
using System.Runtime.Serialization;

namespace Alnotor.Warehouse
{
	/// <summary>This is class Unit </summary>
	[Alnotor.DataCollection.EntityType(Alnotor.DataCollection.EntityTypeCode.Entity)]
	[Alnotor.DataCollection.EntityBind("Alnotor.Warehouse.Unit")]
	[System.Runtime.InteropServices.Guid("a012d6d5-1974-41f8-8f7a-779720394af1")]
	[Serializable]

	public class Unit : ISerializable {
		#region Private fields
		private System.String name;
		private System.Boolean isWeight;
		private System.Double quantity;
		private System.String id;
	
		#endregion
		#region Ctors
		public Unit()
		{
		}
	
	
		#region ISerializable Members

		/// <summary>
		/// Entries are copied into a hashtable so each field can be looked up by name; a field
		/// whose key is missing keeps its default, so a unit saved with a null name comes back with
		/// a null name, and a missing "quantity" leaves 0. Each value found goes through
		/// Convertion.Convert to the field's type before it is stored.
		/// </summary>
		private Unit(SerializationInfo info, StreamingContext context) {
			System.Collections.Hashtable hashtable = new System.Collections.Hashtable();
			
			SerializationInfoEnumerator enumerator = info.GetEnumerator();
			while (enumerator.MoveNext()) {
				SerializationEntry entry = enumerator.Current;
				hashtable.Add(entry.Name, entry.Value);
			}

			if (hashtable.Contains("name"))
			{
				name = Convertion.Convert(hashtable["name"], typeof(System.String)) as System.String;
			}

			if (hashtable.Contains("isWeight"))
			{
				isWeight = (System.Boolean)Convertion.Convert(hashtable["isWeight"], typeof(System.Boolean));
			}

			if (hashtable.Contains("quantity"))
			{
				quantity = (System.Double)Convertion.Convert(hashtable["quantity"], typeof(System.Double));
			}

			if (hashtable.Contains("id"))
			{
				id = Convertion.Convert(hashtable["id"], typeof(System.String)) as System.String;
			}

		}


		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Null strings are left out rather than written, and the reading constructor turns
			// their absence back into null; isWeight and quantity are value types and are written
			// every time.
			if ( this.name != null)
			{
				info.AddValue("name", this.name);
			}

			info.AddValue("isWeight", this.isWeight);

			info.AddValue("quantity", this.quantity);

			if ( this.id != null)
			{
				info.AddValue("id", this.id);
			}
		}
		#endregion
	
		#endregion
		#region Public properties 


		[Alnotor.DataCollection.LocalizedName("Имя", "ru-RU")]
		[Alnotor.DataCollection.LocalizedName("Name", "")]
		public System.String Name 
		{ 
			get 
			{ 
				return this.name; 
			} 
			set 
			{ 

				if (this.name != value)
				{	
					this.name = value;	
					this.OnNameChanged();
				}
			} 
		} 

		/// No change event protected virtual void OnNameChanged()
		/// void

		protected virtual void OnNameChanged()
		{
		}	
	

		[Alnotor.DataCollection.LocalizedName("МерятьВесом", "ru-RU")]
		[Alnotor.DataCollection.LocalizedName("IsWeight", "")]
		public System.Boolean IsWeight 
		{ 
			get 
			{ 
				return this.isWeight; 
			} 
			set 
			{ 

				if (this.isWeight != value)
				{	
					this.isWeight = value;	
					this.OnIsWeightChanged();
				}
			} 
		} 

		/// No change event protected virtual void OnIsWeightChanged()
		/// void

		protected virtual void OnIsWeightChanged()
		{
		}	
	

		[Alnotor.DataCollection.LocalizedName("Количество", "ru-RU")]
		[Alnotor.DataCollection.LocalizedName("Quantity", "")]
		public System.Double Quantity 
		{ 
			get 
			{ 
				return this.quantity; 
			} 
			set 
			{ 

				// Doubles compare with !=, so setting NaN over NaN still counts as a change and
				// calls OnQuantityChanged each time, while setting 1.0 over 1.0 calls nothing.
				if (this.quantity != value)
				{	
					this.quantity = value;	
					this.OnQuantityChanged();
				}
			} 
		} 

		/// No change event protected virtual void OnQuantityChanged()
		/// void

		protected virtual void OnQuantityChanged()
		{
		}	
	

		[Alnotor.DataCollection.LocalizedName("Id", "ru-RU")]
		[Alnotor.DataCollection.LocalizedName("Id", "")]
		[Alnotor.DataCollection.Primary()]
		public System.String Id 
		{ 
			get 
			{ 
				return this.id; 
			} 
			set 
			{ 

				if (this.id != value)
				{	
					this.id = value;	
					this.OnIdChanged();
				}
			} 
		} 

		/// No change event protected virtual void OnIdChanged()
		/// void

		protected virtual void OnIdChanged()
		{
		}	

	
		#endregion //Public Properties
	}
}

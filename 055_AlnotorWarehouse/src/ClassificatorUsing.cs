/*
 * Links an object id to a classifier id and round-trips both through ISerializable. GetObjectData
 * writes only non-null fields, and the private constructor assigns only the keys it finds. A null
 * field therefore travels as a missing entry and comes back null.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;

using Alnotor.Warehouse;
using Alnotor.DataCollection;
using Alnotor.DataCollection.DataAccess;

namespace Alnotor.Warehouse
{
	[Summary("Применение классификатора к объекту", "")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[ProgId("Alnotor.Warehouse.ClassificatorUsing")]
	[Guid("9388feba-592b-4409-9fb8-20eb2ed3d113")]
	[EntityBind("Alnotor.Warehouse.ClassificatorUsing")]
	[EntityType(EntityTypeCode.XmlObject)]
	[LocalizedName("ClassificatorUsing", "")]
	public class ClassificatorUsing : ISerializable
	{

		// Private fields
		
		private string objectId;
		
		private string classificatorId;
		
		
		// Svalka methods
		
		public ClassificatorUsing()
		{
		}

		
		private ClassificatorUsing(SerializationInfo info, StreamingContext context) 
		{
				// Entries are first copied into a Hashtable so each field can be looked up by name
				// and skipped when absent; SerializationInfo rejects duplicate names when values
				// are added, so Add here meets no duplicate keys.
				Hashtable _table = new Hashtable();
				
				foreach (SerializationEntry _current in info)
				{
					_table.Add(_current.Name, _current.Value);
				}
				// The value passes through Convertion.Convert and an as cast, so a result that is
				// not a string leaves objectId null.
				if (_table.Contains("objectId"))
							objectId = Convertion.Convert(_table["objectId"], typeof(string)) as string;
					
				if (_table.Contains("classificatorId"))
							classificatorId = Convertion.Convert(_table["classificatorId"], typeof(string)) as string;
					
		}

		// Public properties
		
		/// <summary>
		/// Идентификатор объекта, для которого применяется классификатор.
		/// </summary>
		[LocalizedName("ObjectId", "")]
		[Summary("Идентификатор объекта, для которого применяется классификатор.", "")]
		public string ObjectId
		{
			get { return objectId; }
			set
			{
				// The change hook runs only when the value differs; string == compares by content,
				// so assigning an equal string, or null over null, fires nothing.
				if (objectId != value)
				{
					objectId = value; OnObjectIdChanged();
				}
			}
		}
		
		/// <summary>
		/// Fires when the ObjectId has been changed.
		/// </summary>
		protected virtual void OnObjectIdChanged()
		{
			
		}
		
		/// <summary>
		/// Идентификатор применяемого классификатора.
		/// </summary>
		[LocalizedName("ClassificatorId", "")]
		[Summary("Идентификатор применяемого классификатора.", "")]
		public string ClassificatorId
		{
			get { return classificatorId; }
			set
			{
				if (classificatorId != value)
				{
					classificatorId = value; OnClassificatorIdChanged();
				}
			}
		}
		
		/// <summary>
		/// Fires when the ClassificatorId has been changed.
		/// </summary>
		protected virtual void OnClassificatorIdChanged()
		{
			
		}

		
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
				if (objectId != null) info.AddValue("objectId", objectId);
					
				if (classificatorId != null) info.AddValue("classificatorId", classificatorId);
					
		}
	}
}

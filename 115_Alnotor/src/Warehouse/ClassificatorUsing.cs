/*
 * Represents one use of a classifier on an object, as a business object that holds two string
 * identifiers: the object's and the classifier's. Each setter stores a new value only when it
 * differs from the current one, and only then calls its protected virtual hook, so subclasses hear
 * about real changes only. A private serialization constructor restores both fields by name from
 * the serialized entries.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using Alnotor.DataCollection;
using Alnotor.DataCollection.DataAccess;

namespace Alnotor.Warehouse 
{
	[EntityBind("Alnotor.Warehouse.ClassificatorUsing")]
	[EntityType( EntityTypeCode.EntityCode )]
	[ProgId("Alnotor.Warehouse.ClassificatorUsing")]
	[Guid("9388feba-592b-4409-9fb8-20eb2ed3d113")]
	[ClassInterface(ClassInterfaceType.AutoDual)]	
	[LocalizedName("ClassificatorUsing", "")]
	[Summary("Применение классификатора к объекту", "")]
	public class ClassificatorUsing: BusinessObject
	{
		private string objectId;
		private string classificatorId;

		public ClassificatorUsing()
		{
		}

		#region Serialization support
		/// <summary>
		/// Copies the serialized entries into a Hashtable keyed by name, so a field absent from the
		/// stream is skipped and stays null. A field that is present is converted to string through
		/// Convertion.Convert.
		/// </summary>
		private ClassificatorUsing(SerializationInfo info, StreamingContext context) 
		{
			Hashtable props = new Hashtable();
			foreach (SerializationEntry entry in info) props.Add(entry.Name, entry.Value);
			if (props.Contains("objectId")) objectId = Convertion.Convert(props["objectId"], typeof(string)) as string;
			if (props.Contains("classificatorId")) classificatorId = Convertion.Convert(props["classificatorId"], typeof(string)) as string;
		}
		#endregion

		/// <summary>
		/// Идентификатор объекта, для которого применяется классификатор.
		/// </summary>
		[LocalizedName("ObjectId", "")]
		[Summary("Идентификатор объекта, для которого применяется классификатор.", "")]
		public string ObjectId
		{
			get { return this.objectId; }
			set 
			{
				// String inequality compares by value, so assigning an equal string, or null over
				// null, does not call OnObjectIdChanged.
				if (this.objectId != value)
				{
					this.objectId = value;
					OnObjectIdChanged();
				}
			}
		}

		/// <summary>
		/// Empty hook for subclasses. It runs after objectId already holds the new value.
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
			get { return this.classificatorId; }
			set 
			{
				if (this.classificatorId != value)
				{
					this.classificatorId = value;
					OnClassificatorIdChanged();
				}
			}
		}

		protected virtual void OnClassificatorIdChanged()
		{
		}
	}
}

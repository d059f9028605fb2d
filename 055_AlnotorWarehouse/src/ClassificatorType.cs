/*
 * Describes a classificator type by an id and an Exclusive flag, which says whether several
 * classificators of this type may be bound to one object. Serialization follows the same pattern
 * as Classificator: entries are gathered by name, the id is written only when it is non-null, and
 * each setter fires its change hook only on an actual change.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Text;
using Alnotor.DataCollection.Xml;

using Alnotor.DataCollection;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Тип классификатора
	/// </summary>
	[
	LocalizedName("ClassificatorType", ""),
	EntityType(EntityTypeCode.Class),
	Summary("Тип классификатора", ""),
	EntityBind("Alnotor.Warehouse.ClassificatorType"),
	Guid("8ea8a2cb-a8dc-44ad-b2e9-698d17a75d2d"), 
	ProgId("Alnotor.Warehouse.ClassificatorType"),
	ClassInterface(ClassInterfaceType.AutoDual)
	]	
	public class ClassificatorType : ISerializable
	{

		/// <summary>
		/// Defaults to false, which is also its value after deserializing data that lacks an
		/// exclusive entry.
		/// </summary>
		private bool exclusive;
		private string id;

		public ClassificatorType()
		{
		}
		
		private ClassificatorType(SerializationInfo info, StreamingContext context)
		{
			Hashtable hash = new Hashtable();
			SerializationInfoEnumerator enumerator = info.GetEnumerator();
			while(enumerator.MoveNext())
			{
				SerializationEntry item = enumerator.Current;
				hash.Add(item.Name, item.Value);
			}
			// The converted value is unboxed to bool, so a conversion that returned null would
			// throw here.
			if(hash.Contains("exclusive")) this.exclusive = (bool)Convertion.Convert(hash["exclusive"], typeof(bool));
			if(hash.Contains("id")) this.id = Convertion.Convert(hash["id"], typeof(string)) as string;
		}


		
		/// <summary>
		/// Уникальность. Задает, возможна ли привязка нескольких классификаторов данного типа к одному объекту. Если true - невозможна, false - возможна.
		/// </summary>
		[
		LocalizedName("Exclusive", ""),
		Summary("Уникальность. Задает, возможна ли привязка нескольких классификаторов данного типа к одному объекту. Если true - невозможна, false - возможна.", "")
		]
		public bool Exclusive
		{
			get { return exclusive; }
			set
			{
				// Assigning the current value does nothing, so OnExclusiveChanged runs only on a
				// real flip.
				if(this.exclusive != value)
				{
					this.exclusive = value;
					OnExclusiveChanged();
				}
			}
		}
		
		/// <summary>
		/// Внутренняя обработка изменения поля.
		/// </summary>
		protected virtual void OnExclusiveChanged(){}
		
		/// <summary>
		/// Уникальный идентификатор классификатора.
		/// </summary>
		[
		LocalizedName("Id", ""),
		Summary("Уникальный идентификатор классификатора.", ""),
		Primary
		]
		public string Id
		{
			get { return id; }
			set
			{
				if(this.id != value)
				{
					this.id = value;
					OnIdChanged();
				}
			}
		}
		
		/// <summary>
		/// Внутренняя обработка изменения поля.
		/// </summary>
		protected virtual void OnIdChanged(){}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Exclusive is always written because it is a value type, while id is skipped when it
			// is null.
			info.AddValue("exclusive", this.exclusive);
			if(this.id != null) info.AddValue("id", this.id);
		}
	}
}

#region Namespaces

using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

using Alnotor.DataCollection;

using Alnotor.Common.Messages;
using Alnotor.Common.Data;

#endregion

namespace Alnotor.Warehouse
{
	#region ClassificatorType

	/// <summary>
	/// Тип классификатора.
	/// </summary>
	[
	ProgId("Alnotor.Warehouse.ClassificatorType"),
	Guid("8ea8a2cb-a8dc-44ad-b2e9-698d17a75d2d"),
	ClassInterface(ClassInterfaceType.AutoDual),
	LocalizedName("ClassificatorType", ""),
	EntityType(EntityTypeCode.BusinessObject),
	Summary("Тип классификатора", ""),
	EntityBind("Alnotor.Warehouse.ClassificatorType")
	]
	[Serializable]
	public class ClassificatorType : BusinessObject
	{
		#region Private Members

		private bool exclusive;
		private string id;

		#endregion

		#region Constructors

		/// <summary>
		/// Создает новый пустой экземпляр класса <see cref="ClassificatorType"/>.
		/// </summary>
		public ClassificatorType() {}

		/// <summary>
		/// Конструктор, используемый для десериализации.
		/// </summary>
		private ClassificatorType( SerializationInfo info, StreamingContext context )
		{
			// Entries are copied into a table first so that each field is read only when present.
			// A missing field keeps its default: false for exclusive, null for id.
			Hashtable values = new Hashtable();
			foreach( SerializationEntry entry in info )
				values.Add( entry.Name, entry.Value );
			if( values.Contains( "exclusive" ) )
				exclusive = ( bool )Convertion.Convert( values[ "exclusive" ], typeof( bool ) );
			if( values.Contains( "id" ) )
				id = Convertion.Convert( values[ "id" ], typeof( string ) ) as string;
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// Уникальность. Задает, возможна ли привязка нескольких классификаторов данного типа к одному объекту. Если true - невозможна, false - возможна.
		/// </summary>
		[Summary( "Уникальность. Задает, возможна ли привязка нескольких классификаторов данного типа к одному объекту. Если true - невозможна, false - возможна.", "" )]
		[LocalizedName( "Exclusive", "" )]
		public bool Exclusive
		{
			get { return exclusive; }
			set
			{
				// The change hook fires only on a real change. Setting the current value again
				// does nothing.
				if( exclusive != value )
				{
					exclusive = value;
					// The field is assigned before the hook runs, so an override reading Exclusive
					// sees the new value.
					OnExclusiveChanged();
				}
			}
		}

		/// <summary>
		/// Событие изменения состояния Exclusive.
		/// </summary>
		protected virtual void OnExclusiveChanged()
		{
		}

		/// <summary>
		/// Уникальный идентификатор объекта ClassificatorType.
		/// </summary>
		[LocalizedName( "Id", "" )]
		[Summary( "Уникальный идентификатор классификатора.", "" )]
		[Primary]
		public string Id
		{
			get { return id; }
			set
			{
				// String inequality here is ordinal. Going from null to an empty string counts as
				// a change and fires OnIdChanged.
				if( id != value )
				{
					id = value;
					OnIdChanged();
				}
			}
		}

		/// <summary>
		/// Событие изменения состояния Id.
		/// </summary>
		protected virtual void OnIdChanged()
		{
		}

		#endregion

	}

	#endregion
}

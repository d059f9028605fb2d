/*
 * Describes an application user that is stored as XML. The schema/formatter constructor reads
 * attributes and child nodes straight into the private fields, and WriteObjectData writes them
 * back in the same form. Property setters fire an On…Changed hook only when the value actually
 * changes. Barcode falls back to the password when no barcode is stored. Group and the warehouse
 * list are resolved through Authorization and Environment on demand, and the warehouse ids can
 * also be set as one '|'-joined string.
 */
#region Using
using System;
using System.Xml;
using System.Runtime.InteropServices;
using Alnotor;
using Alnotor.Barcoding;
using Alnotor.DataCollection;
using Alnotor.DataCollection.Xml;
using ICSharpCode.SharpZipLib.Zip;
#endregion

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Пользователь. Идентифицируется уникальным произвольным именем.
	/// </summary>
	[EntityType( EntityTypeCode.ApplicationCommonEntity )]
	[EntityBind( "Alnotor.Warehouse.User" )]
	[Summary( "Пользователь", "ru-RU" )]
	[Intellisense( true )]
    [Guid( "81034522-38f3-48fd-9828-76f744a39703" )]
	public class User: Expandable, IXmlSelfSerializable
    {
		#region WriteObjectData
		/// <summary>
		/// Заполняет XmlElement соответствующий данному объекту.
		/// Предназначено для вызова в методах WriteContentTo, WriteHeaderTo в
		/// специальных классах-обертках.
		/// </summary>
		/// <param name="schema">Описание элемента XML, соответствующего данному объекту.</param>
		/// <param name="formater">Форматировательный объект, к которому привязана сериализация данного объекта.</param>
		[Intellisense( false )]
		public void WriteObjectData( XmlSerializationSchema schema, XmlSerializationFormatter formater )
		{
			// Raw fields are written rather than properties, so an empty barcode is saved empty
			// and not replaced by the password.
			formater.WriteAttribute( schema, "id", id, false );
			formater.WriteAttribute( schema, "name", name, false );
			formater.WriteAttribute( schema, "barcode", barcode, false );
			formater.WriteAttribute( schema, "password", password, false );
			formater.WriteAttribute( schema, "groupId", groupId, false );
			formater.WriteAttribute( schema, "description", description, false );
			if ( fields != null && fields.Count > 0 )
				formater.WriteNode( schema, "Fields", fields, false );

			// The field is used directly, so the lazy fill in WarehouseIds does not run while
			// saving.
			formater.WriteNode( schema, "WarehouseIds", warehouseIds, false );
		}
		#endregion

		#region Property
		/// <summary>
		/// Идентификатор пользователя.
		/// </summary>
		[LocalizedName( "Id", "ru-RU" )]
		[LocalizedName( "Id", "" )]
		[Summary( "Имя пользователя.", "" )]
		[Primary]
		public string Id
		{
			get { return id; }
			set
			{
				if( id != value )
				{
					id = value;
					// The hook runs only on an actual change; assigning the same value does
					// nothing.
					OnIdChanged();
				}
			}
		}

		/// <summary>
		/// Действия, которые нужно выполнить при изменении значения свойства <see cref="Id"/>.
		/// </summary>
		protected virtual void OnIdChanged()
		{
		}

		/// <summary>
		/// Имя пользователя.
		/// </summary>
		[LocalizedName( "Name", "ru-RU" )]
		[LocalizedName( "Name", "" )]
		[Primary]
		public string Name
		{
			get { return name; }
			set
			{
				if( name != value )
				{
					name = value;
					// When no Id is set yet, the name becomes the Id: Name "picker1" on a new user
					// gives Id "picker1". The field is assigned directly, so OnIdChanged does not
					// run.
					if( id == null || id.Length == 0 )
						id = value;
					OnNameChanged();
				}
			}
		}

		/// <summary>
		/// Действия, которые нужно выполнить при изменении значения свойства <see cref="Name"/>.
		/// </summary>
		protected virtual void OnNameChanged()
		{
		}

		/// <summary>
		/// Пароль пользователя.
		/// </summary>
		[LocalizedName( "Password", "ru-RU" )]
		[LocalizedName( "Password", "" )]
		public string Password
		{
			get { return password; }
			set
			{
				if( password != value )
				{
					password = value;
					OnPasswordChanged();
				}
			}
		}

	    /// <summary>
	    /// Настоящее значение пароля.
	    /// </summary>
	    public string RealPassword
	    {
	        get
	        {
                // A null password is returned as an empty string.
                if (String.IsNullOrEmpty(password))
                    return String.Empty;

	            return password;
	        }
	    }

		/// <summary>
		/// Действия, которые нужно выполнить при изменении значения свойства <see cref="Password"/>.
		/// </summary>
		protected virtual void OnPasswordChanged()
		{
		}

		/// <summary>
		/// Пуст ли пароль?
		/// </summary>
		public bool IsEmptyPassword
		{
			get
			{
				// A password for which MD5.IsMD5FromEmptyString returns true also counts as empty.
				if( String.IsNullOrEmpty( Password ) || MD5.IsMD5FromEmptyString( Password ) )
					return true;
				return false;
			}
		}

		/// <summary>
		/// Описание пользователя.
		/// </summary>
		[LocalizedName( "Description", "ru-RU" )]
		[LocalizedName( "Description", "" )]
		public string Description
		{
			get { return description; }
			set
			{
				if( description != value )
				{
					description = value;
					OnDescriptionChanged();
				}
			}
		}

		/// <summary>
		/// Действия, которые нужно выполнить при изменении значения свойства <see cref="Description"/>.
		/// </summary>
		protected virtual void OnDescriptionChanged()
		{
		}

		/// <summary>
		/// Штрихкод пользователя. В случае, если штрихкод пуст, тогда штрихкодом
		/// пользователя считается его пароль.
		/// </summary>
		[LocalizedName( "Barcode", "ru-RU" )]
		[LocalizedName( "Barcode", "" )]
		[Primary]
		public string Barcode
		{
			get
			{
                // Example: with an empty barcode and password "1234", Barcode returns "1234".
                if (String.IsNullOrEmpty(barcode))
                    return password;
				return barcode;
			}
			set
			{
				if( barcode != value )
				{
					barcode = value;
					OnBarcodeChanged();
				}
			}
		}

        /// <summary>
        /// Реальное значение штрихкода.
        /// </summary>
        public string RealBarcode
        {
            get
            {
                // Unlike Barcode, there is no fallback here; a null or empty barcode gives an
                // empty string.
                if (String.IsNullOrEmpty(barcode))
                    return String.Empty;

                return barcode;
            }
        }

		/// <summary>
		/// The barcode as stored, without the fallback to the password (the designer's checks compare it).
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		[ComVisible(false)]
		public string BarcodeOnly
		{
			get
			{
				return barcode;
			}
			set
			{
				// The value goes through Barcode, so OnBarcodeChanged still runs on a change.
				Barcode = value;
			}
		}

		[System.ComponentModel.Browsable(false)]
		[ComVisible(false)]
		public bool IsEmptyBarcode()
		{
			// This checks the effective Barcode, so it is true when both the stored barcode and
			// the password are empty, or when MD5.IsMD5FromEmptyString accepts the effective
			// value.
			if (String.IsNullOrEmpty(Barcode) || MD5.IsMD5FromEmptyString(Barcode))
				return true;
			else
				return false;
		}

		/// <summary>
		/// Действия, которые нужно выполнить при изменении значения свойства <see cref="Barcode"/>.
		/// </summary>
		protected virtual void OnBarcodeChanged()
		{
		}

		/// <summary>
		/// Имя группы в которой состоит пользователь. Подробнее смотрите <see cref="UserGroup"/>.
		/// </summary>
		[LocalizedName( "GroupName", "ru-RU" )]
		[LocalizedName( "GroupName", "" )]
		[Summary( "Имя группы в которой состоит пользователь. Подробнее смотрите <see cref=\"Alnotor.Warehouse.UserGroup\">UserGroup</see>.", "" )]
		public string GroupId
		{
			get { return groupId; }
			set
			{
				if( groupId != value )
				{
					groupId = value;
					// Clearing group makes the Group getter resolve the new id on its next read.
					group = null;
				}
			}
		}

		/// <summary>
		/// Группа пользователя.
		/// </summary>
		[XmlSerializable( XmlSerializationType.Ignore )]
		public UserGroup Group
		{
			get
			{
				if( group == null )
					group = Authorization.Groups.FindById( groupId );
				return group;
			}
		}

		/// <summary>
		/// Another name of GroupId (as in 115's copy of User), which the data server's external sign-in sets (114).
		/// </summary>
		[XmlSerializable( XmlSerializationType.Ignore )]
		public string GroupName
		{
			get { return GroupId; }
			set { GroupId = value; }
		}

		public StringCollection WarehouseIds
		{
			get
			{
				// Only a null field triggers the fill with every warehouse id from Environment.
				// The constructors and WarehouseIdsString always set a collection, so a user read
				// from XML without a WarehouseIds node keeps an empty list.
				if( warehouseIds == null )
				{
					warehouseIds = new StringCollection();
					foreach( Warehouse warehouse in Environment.Instance.Warehouses )
						warehouseIds.Add( warehouse.Id );
				}
				return warehouseIds;
			}
		}

		public string WarehouseIdsString
		{
			get
			{
				// Example: ids "W1" and "W2" give "W1|W2", and the setter splits that back into
				// two ids. An empty string becomes one empty id, and the new collection replaces
				// the old one.
				return String.Join( "|", warehouseIds.ToArray() );
			}
			set
			{
				string[] parts = value.Split( new char[] {'|'} );
				this.warehouseIds = new StringCollection( parts );
			}
		}
		
		public WarehouseCollection Warehouses
		{
			get { return GetWarehouses(); }
		}

		public WarehouseCollection GetWarehouses()
		{
			WarehouseCollection result = new WarehouseCollection();
			// Ids with no matching warehouse are skipped, so the result can be shorter than the id
			// list.
			foreach( string warehouseId in warehouseIds )
			{
				Warehouse warehouse = Environment.Instance.Warehouses.FindById( warehouseId );
				if ( warehouse != null )
					result.Add( warehouse );
			}
			return result;
		}

		public Warehouse GetWarehouse( int index )
		{
			// An index outside the id list throws from the collection. An unknown id is logged and
			// returns null.
			Warehouse warehouse = Environment.Instance.Warehouses.FindById( WarehouseIds[ index ] );
			if( warehouse == null )
				Log.Write( String.Format(LR.Get("A warehouse with id = '{1}'" 
					+"was not found for the user '{0}'"), this.ToString(), WarehouseIds[ index ] ) );

			return warehouse;
		}
		#endregion

		/// <summary>
		/// Converting objects to strings.
		/// </summary>
		/// <returns>Name and identifier in brackets.</returns>
		public override string ToString()
		{
			// Example: Name "picker1" and Id "P01" give "picker1(P01)".
			return String.Format("{0}({1})", Name, Id );
		}

		[Intellisense( false )]
		public void Encrypt()
		{
		}

		/// <summary>
		/// Параметрический конструктор.
		/// </summary>
		/// <param name="schema"></param>
		/// <param name="formater"></param>
		[Intellisense( false )]
		public User( XmlSerializationSchema schema, XmlSerializationFormatter formater )
		{
			// Fields are filled directly, so no change hooks run and the Name-to-Id copy does not
			// apply. Missing Fields or WarehouseIds nodes become empty collections.
			id = formater.ReadAttribute( schema, "id", false );
			name = formater.ReadAttribute( schema, "name", false );
			barcode = formater.ReadAttribute( schema, "barcode", false );
			password = formater.ReadAttribute( schema, "password", false );
			groupId = formater.ReadAttribute( schema, "groupId", false );
			description = formater.ReadAttribute( schema, "description", false );
			fields = formater.ReadNode( this, schema, "Fields", false ) as FieldValueCollection;
			if( fields == null )
				fields = new FieldValueCollection();
			warehouseIds = formater.ReadNode( this, schema, "WarehouseIds", false ) as StringCollection;
			if( warehouseIds == null )
				warehouseIds = new StringCollection();
		}

		/// <summary>
		/// Конструктор по-умолчанию.
		/// </summary>
		[Intellisense( false )]
		public User()
		{
		}

		[System.ComponentModel.Browsable(false)]
		[ComVisible(false)]
		public string PasswordOnly
		{
			get
			{
				return password;
			}
			set
			{
				// Setting goes through Password, so OnPasswordChanged runs on a change.
				Password = value;
			}
		}

		#region private
		private string id;
		private string name;
		private string password;
		private string description;
		/// <summary>
		/// The field is internal, so code in the same assembly can set the barcode without
		/// OnBarcodeChanged running.
		/// </summary>
		internal string barcode;
		private string groupId;
		private UserGroup group = null;
		/// <summary>
		/// The list starts empty, so a default-constructed user has no warehouses until ids are
		/// added, and the lazy fill in WarehouseIds does not apply to it.
		/// </summary>
		private StringCollection warehouseIds = new StringCollection();
		#endregion
	}
}

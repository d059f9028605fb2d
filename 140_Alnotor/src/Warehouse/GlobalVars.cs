/*
 * A process-wide store of named settings, held in one static GlobalVars instance that is loaded
 * lazily from an XML file in the documents folder. Outside a transaction, every change is saved
 * back to that file at once. Reads first try the name prefixed with the current user's id, then
 * the plain name. If the stored fields lack the name, a separate defaults file answers; its
 * entries are indexed up front and each value is deserialized only on first access, from a
 * recorded tag offset. UserGlobalVars writes under the user prefix, and IdReplacement objects pair
 * an old id with a new id and a packing flag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Text;
using Special.Configuration;
using Alnotor.Warehouse.Compact;
using Alnotor.DataCollection;
using Alnotor.DataCollection.Xml;

namespace Alnotor.Warehouse
{
    [Intellisense(true)]
	public class GlobalVars : Expandable
    {
        /// <summary>
        /// This one static lock guards the defaults dictionary, field reads and writes, and the
        /// transaction flag, across every instance.
        /// </summary>
        readonly static object _lockObject = new object();

		/// <summary>
		/// Invoked after a field has been stored and saved, with the field name prefixed by
		/// "GlobalVars.".
		/// </summary>
		public EventHandler<ValueChangedEventArgs> OnValueChanged = null;

		#region Singleton, Initialization

		/// <summary>
		/// Registers the element names "SettingsValueList" and "SettingsValueNode" so the defaults
		/// file can be deserialized. It also routes configuration keys that are not found to this
		/// store.
		/// </summary>
		static GlobalVars()
		{
			((XmlSerializerBase)DataExchanging.Serializer).TypeProvider.Add( typeof( DefaultFieldsList ), "SettingsValueList", true );
			((XmlSerializerBase)DataExchanging.Serializer).TypeProvider.Add( typeof( DefaultField ), "SettingsValueNode", true );
			ConfigurationFile.NotFoundValue += ConfigurationFile_NotFoundValue;
		}

		[Intellisense( false )]
		public GlobalVars()
		{
            // Each instance gets its own UserGlobalVars view bound to it.
            userGV = new UserGlobalVars(this);
		}

        #region UserVars
        
        UserGlobalVars userGV;
        [Intellisense(false)]
        public UserGlobalVars User
        {
            get { return userGV; }
        }
        #endregion

		[Intellisense( false )]
		public static GlobalVars GetOne()
		{
            // The first call loads from disk. After Deinitialize sets the instance back to null,
            // the next call loads again.
            if (one == null)
            {
                Load();
            }
			return one;
		}

        [Intellisense(false)]
        public override FieldInfo GetAssociatedFieldInfo(string fieldName)
        {
            // Always null: this store keeps no declared field metadata.
            return null;
        }

        [Intellisense(false)]
        public override FieldGroup GetAssociatedFieldGroup(string groupName)
        {
            return null;
        }

		[Intellisense( false )]
		public static void Deinitialize()
		{
			one = null;
		}

        /// <summary>
        /// Static and tied to the single instance. Persist clears it on success, and Update clears
        /// it on reload.
        /// </summary>
        static bool hasChanges = false;

		private void ValidateAndUpdate()
		{
			// Checks the defaults file at most once every 3000 ms and reloads it only when its
			// last write time has changed. For example, with calls at 0 ms and 2500 ms, the second
			// returns early; a call at 3100 ms checks the file again. The timestamp is set before
			// the file is read, so a failed read still waits out the interval.
			if( !System.IO.File.Exists( DefaultVarsPath ) )
				return;

			if( (DateTime.Now - lastValidateTime).TotalMilliseconds < 3000 )
				return;
			lastValidateTime = DateTime.Now;

			try
			{
				DateTime saveTime = System.IO.File.GetLastWriteTime( DefaultVarsPath ) ;
				if( saveTime != _lastModifyDefaultValues )
				{
					UpdateDefaults();
					_lastModifyDefaultValues = saveTime;
				}
			}
			catch( Exception ex )
			{
                // A failure to read the file time is only logged; callers keep the defaults they
                // already had.
                Log.Write(LR.Get("Error getting the file time!"), ex, Log.LogType.Error);
			}
		}

		#endregion Singleton

		#region IExpandable

		/// <summary>
		/// Обновить набор полей из хранилища.
		/// </summary>
		[Intellisense( false )]
		public static void Update()
		{
			// Replaces the singleton with a fresh load from disk, so unsaved in-memory changes are
			// discarded.
			Load();
			hasChanges = false;
		}

		/// <summary>
		/// Очистить хранилище полей.
		/// </summary>
		/// <remarks>
		/// Будут очищены все поля GlobalVars.
		/// </remarks>
		[Intellisense( false )]
		public static void Clear()
		{
			// The new empty instance also starts with an empty defaults dictionary. It is saved at
			// once unless a transaction is open.
			one = new GlobalVars();
			hasChanges = true;

			if( !inTransaction )
				Persist();
		}

        static bool inTransaction = false;

		private static void Load()
		{
			// There are three outcomes: the file deserializes into GlobalVars; the file exists but
			// fails to load or holds another type, which is logged and replaced by an empty
			// instance; or there is no file, which also gives an empty instance.
			if( System.IO.File.Exists( VarsPath ) )
			{
				try
				{
					one = DataExchanging.Serializer.DeserializeFile( VarsPath ) as GlobalVars;
				}
				catch( Exception ex )
				{
					Log.Write( "Load Global Vars", ex );
				}
                if (one == null)
                {
                    Log.Write( LR.Get( "The global variables file exists, but it cannot be loaded." ) );
					one = new GlobalVars();
				}
			}
			else
			{
				one = new GlobalVars();
            }

            // Each newly loaded instance fills its own defaults, because the defaults dictionary
            // belongs to the instance.
            one.ValidateAndUpdate();
		}

		[Intellisense( false )]
		public void UpdateDefaults()
		{
			if( System.IO.File.Exists( DefaultVarsPath ) )
			{
			    lock (_lockObject)
			    {
			        // The dictionary is emptied before parsing. If parsing then fails, defaults
			        // stay empty until the file's write time changes again.
			        _defaultValues.Clear();
			    }

				try
				{
					string[] tags = new string[] { "Value" };
					List<XmlTagPosition> tagInfos = new List<XmlTagPosition>();
					// Each deserialized entry is paired by index with the offset of its "Value"
					// tag. A count mismatch throws, and the catch below logs it.
					object obj = DataExchanging.Serializer.DeserializeFileAndWatchOffsets(
						DefaultVarsPath, tags, out tagInfos );

					DefaultFieldsList list = obj as DefaultFieldsList;
					if( list == null || tagInfos == null || list.Count != tagInfos.Count )
					{
						throw new NullReferenceException( "DefaultVars can't be deserialized." );
					}

					for( int i = 0; i < list.Count; i++ )
					{
						DefaultField field = list[i];
						field.SetPosition( tagInfos[i] );

                        lock (_lockObject)
                        {
                            // Keys compare without regard to case; the first entry with a given
                            // name wins and later duplicates are ignored.
                            if (!_defaultValues.ContainsKey(field.Name))
                            {
                                _defaultValues.Add(field.Name, field);
                            }
                        }
					}
				}
				catch( Exception ex )
				{
					Log.Write( "Load DefaultVars Vars", ex );
				}
			}
		}
        #endregion IExpandable
        [Intellisense(false)]
        public override object GetField(string fieldName)
        {
            if (MainApp.CurrentUser != null)
            {
                // The user prefix replaces spaces in the id with underscores: id "shop 1" and
                // field "Theme" give "shop_1.Theme". If that name yields null, the plain name is
                // used.
                string FullName = MainApp.CurrentUser.Id.Replace(' ', '_') + "." + fieldName;
                object Current = IntGetField(FullName);
                if (Current != null)
                {
                    return Current;
                }
            }
            return IntGetField(fieldName);
        }

        protected object IntGetField(string fieldName)
        {
            lock (_lockObject)
            {
                // A stored field always takes precedence. Defaults are consulted, after a possible
                // refresh, only when the name is not among the stored fields.
                if (!Contains(fieldName))
                {
                    ValidateAndUpdate();

                    if (_defaultValues.ContainsKey(fieldName))
                        return _defaultValues[fieldName].Value;
                }
                return base.GetField(fieldName);
            }

        }

        /// <summary>
		/// Записать значение поля в хранилище.
		/// </summary>
		[Intellisense( false )]
		public override void SetField( string fieldName, object value )
		{
			// The read goes through GetField, so user-prefixed and default values count too. == on
			// object operands compares references, so an equal but separately boxed value is
			// stored again.
			if( GetField( fieldName ) == value ) return;

            lock (_lockObject)
            {
                // Storing and saving happen under the lock; the event is raised after the lock is
                // released.
                base.SetField(fieldName, value);
                hasChanges = true;

                if (!inTransaction)
                    Persist();
            }

			if( OnValueChanged != null )
			{
				OnValueChanged( this , new ValueChangedEventArgs( "GlobalVars." + fieldName, value ) );
			}
		}

		#region Values
		static object ConfigurationFile_NotFoundValue( ConfigurationFile.AppSettingsSection sender, string key )
		{
			// Asking for the singleton here may itself trigger the first load from disk.
			return GlobalVars.GetOne().GetField( key );
		}
		#endregion Values

		#region File Path
		/// <summary>
		/// Путь к файлу хранения полей.
		/// </summary>
		[Intellisense( false )]
		public static string VarsPath
		{
			get
			{
				// Both files live in PathConfiguration.DocumentsPath and differ only by file name.
				return System.IO.Path.Combine( PathConfiguration.DocumentsPath,
					"Alnotor.Warehouse.GlobalVars.xml" );
			}
		}

		[Intellisense( false )]
		public static string DefaultVarsPath
		{
			get
			{
				return System.IO.Path.Combine( PathConfiguration.DocumentsPath,
					"Alnotor.Warehouse.DefaultVars.xml" );
			}
		}

		#endregion File Path

		#region Serialization

		/// <summary>
		/// Сохранение состояния.
		/// </summary>
		private static void Persist()
		{
			// Only a successful save clears hasChanges. A failed save is logged and the flag stays
			// set, so a later commit tries again.
			if( one != null )
			{
				try
				{
					DataExchanging.Serializer.Serialize( one, VarsPath );
					hasChanges = false;
				}
				catch( Exception ex )
				{
					Log.Write( "Persist Global Vars", ex );
				}
			}
		}

		#endregion Serialization

		#region Contains

		/// <summary>
		/// Содержит ли коллекция свойство с указанным именем.
		/// </summary>
		[Intellisense( false )]
		public override bool ContainsField( string fieldName )
		{
            lock (_lockObject)
            {
                // Looks only at stored Fields, not at defaults or user-prefixed names.
                return Fields.Contains(fieldName);
            }
		}

		[Intellisense( false )]
		public override bool Contains( string fieldName )
		{
			return ContainsField( fieldName );
		}
		#endregion

		#region Transaction

		public static void BeginTransaction()
		{
            // There is no nesting count, so one Commit or Rollback ends any number of Begin calls.
            lock (_lockObject)
            {
                inTransaction = true;
            }
		}

		public static void CommitTransaction()
		{
            lock (_lockObject)
            {
                inTransaction = false;

                // Saves once for all changes made while the transaction was open.
                if (hasChanges)
                    Persist();
            }
		}

		public static void RollbackTransaction()
		{
            lock (_lockObject)
            {
                inTransaction = false;

                // Reloads from the file only if something changed, discarding in-memory edits.
                if (hasChanges)
                    Update();
            }
		}

		#endregion
		private static GlobalVars one = null;

        /// <summary>
        /// MinValue forces the first check to load the defaults.
        /// </summary>
        private DateTime _lastModifyDefaultValues = DateTime.MinValue;
        private readonly Dictionary<string, DefaultField> _defaultValues = new Dictionary<string, DefaultField>(StringComparer.OrdinalIgnoreCase);
        private DateTime lastValidateTime = DateTime.MinValue;
    }

    /// <summary>
    /// One entry from the defaults file. Only its name is read eagerly; its value stays on disk
    /// until first requested.
    /// </summary>
    public class DefaultField : IXmlSelfSerializable
    {
        private XmlTagPosition _valueTagPosition;
        private object _value = null;

        public DefaultField()
        {

        }

        public DefaultField(XmlSerializationSchema schema, XmlSerializationFormatter formater)
        {
            Name = formater.ReadAttribute(schema, "name", false);
            string[] VariableTypes = new string[] { "List", "SortedDictionary" };
            // The return value of ReadNode is not kept; the value is later read from the offset
            // passed to SetPosition.
            formater.ReadNode(this, schema, "Value", VariableTypes, false);
        }

        public void WriteObjectData(XmlSerializationSchema schema, XmlSerializationFormatter formater)
        {
            // Always throws: entries are only ever read from the defaults file, never written.
            throw new NotImplementedException(LR.Get("DefaultField is not intended for serialization"));
        }

        public string Name
        {
            get;
            set;
        }

        public object Value
        {
            get 
            {
                // The fragment at the recorded path and position is deserialized and cached. A
                // null result is not cached, so each later read tries again. SetPosition must run
                // before the first read.
                if (_value == null)
                {
                    _value = DataExchanging.Serializer.DeserializeFilePartially(_valueTagPosition.Path, _valueTagPosition.Position);
                }

                return _value;
            }
        }

        internal void SetPosition(XmlTagPosition valueTagPosition)
        {
            _valueTagPosition = valueTagPosition;
        }
    }

    /// <summary>
    /// Registered as the root type "SettingsValueList" of the defaults file.
    /// </summary>
    public class DefaultFieldsList : List<DefaultField>
    {
    }

    public class UserGlobalVars : IExpandable
    {
        /// <summary>
        /// Reads delegate to this store's GetField, which already tries the current user's prefix
        /// first.
        /// </summary>
        GlobalVars baseGV;

        readonly object _lockObject = new object();

        public UserGlobalVars(GlobalVars baseGV)
        {
            this.baseGV = baseGV;
        }

        #region IExpandable Members

        public FieldValueCollection Fields
        {
            // Returns a new empty collection on every call, so changes made to it are not kept.
            get { return new FieldValueCollection(); }
        }

        public System.Reflection.PropertyInfo[] GetProperties(FieldInfoCollection declaredFields)
        {
            return new System.Reflection.PropertyInfo[0];
        }

        public System.Reflection.PropertyInfo GetProperty(string propertyName, FieldInfoCollection declaredFields)
        {
            return null;
        }

        public object GetField(string fieldName)
        {
            lock (_lockObject)
            {
                return baseGV.GetField(fieldName);
            }
        }

        public void SetField(string fieldName, object value)
        {
            if (MainApp.CurrentUser != null)
            {
                // Builds the same prefix that GlobalVars.GetField tries, so a value written here
                // is found first by that user's reads. Without a current user, the plain name is
                // written.
                string FullName = MainApp.CurrentUser.Id.Replace(' ', '_') + "." + fieldName;
                lock (_lockObject)
                {
                    baseGV.SetField(FullName, value);
                }
            }
            else
            {
                lock(_lockObject)
                {
                    baseGV.SetField(fieldName, value); 
                }
            }
        }

        #endregion
    }


    [EntityType( EntityTypeCode.BaseEntity )]
	[EntityBind( "Alnotor.Warehouse.IdReplacement" )]
    [LocalizedName( "IdReplacement", "" )]
    [Guid( "f33caa99-7073-455a-afac-a318120cde98" )]
	public class IdReplacement : ISerializable
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public IdReplacement()
		{
		}

		private IdReplacement( SerializationInfo info, StreamingContext context )
		{
			// Entries are copied into a Hashtable so that missing keys are tolerated. An absent
			// key leaves the id null or the flag false.
			Hashtable table = new Hashtable();
			SerializationInfoEnumerator e = info.GetEnumerator();
			while( e.MoveNext() )
				table.Add( e.Current.Name, e.Current.Value );
			if( table.Contains( "oldId" ) )
				oldId = Convertion.Convert( table[ "oldId" ], typeof( string ) ) as String;
			if( table.Contains( "newId" ) )
				newId = Convertion.Convert( table[ "newId" ], typeof( string ) ) as String;
			if( table.Contains( "isPacking" ) )
				isPacking = (bool)Convertion.Convert( table[ "isPacking" ], typeof( bool ) );
		}

		[NonSerialized]
		private string oldId;
		/// <summary>
		/// Старый идентификатор.
		/// </summary>
		[LocalizedName( "OldId", "" )]
		public string OldId
		{
			get
			{
				return oldId;
			}
			set
			{
				if( oldId != value )
				{
					oldId = value;
					OnOldIdChanged();
				}
			}
		}

		protected virtual void OnOldIdChanged()
		{
		}

		[NonSerialized]
		private string newId;
		/// <summary>
		/// Новый идентификатор.
		/// </summary>
		[LocalizedName( "NewId", "" )]
		public string NewId
		{
			get
			{
				return newId;
			}
			set
			{
				if( newId != value )
				{
					newId = value;
					OnNewIdChanged();
				}
			}
		}

		protected virtual void OnNewIdChanged()
		{
		}

        [NonSerialized]
        private bool isPacking;
        /// <summary>
        /// Признак упаковки.
        /// </summary>
		[LocalizedName("IsPacking", "")]
		public bool IsPacking
        {
            get
            {
                return isPacking;
            }
            set
            {
                if (isPacking != value)
                {
                    isPacking = value;
                    OnIsPackingChanged();
                }
            }
        }

        protected virtual void OnIsPackingChanged()
        {
        }


		void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context )
		{
			// Null ids are omitted, and the flag is always written.
			if( oldId != null )
				info.AddValue( "oldId", oldId );
			if( newId != null )
				info.AddValue( "newId", newId );
			info.AddValue( "isPacking", isPacking );
		}
	}

    [EntityType(EntityTypeCode.Filer)]
    [LocalizedName( "IdReplacement[]", "" )]
    public class IdReplacementCollection : CollectionBase, ISerializable
	{
		#region Constructors
		/// <summary>
		/// Конструктор коллекции без параметров.
		/// </summary>
		public IdReplacementCollection()
		{
		}

		/// <summary>
		/// Every element is validated before any is added, so a bad element leaves the collection
		/// empty.
		/// </summary>
		public IdReplacementCollection( ICollection collection )
		{
			if( collection == null )
				throw new ArgumentNullException( "collection" );

			foreach( object _object in collection )
				OnValidate( _object );
			this.InnerList.AddRange( collection );
		}

		private IdReplacementCollection( SerializationInfo info, StreamingContext context )
		{
			Array _items = info.GetValue( "_items", typeof( object ) ) as Array;
			int _count = (int)Convertion.Convert( info.GetValue( "_count", typeof( string ) ), typeof( int ) );

			// Puts the stored items into CollectionBase's private "list" field through reflection.
			typeof( CollectionBase ).GetField( "list",
				System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance ).SetValue( this,
					new ArrayList( _items ) );
		}

		void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context )
		{
			info.AddValue( "_items", (object[])InnerList.ToArray() );
			info.AddValue( "_count", InnerList.Count );
		}
		#endregion Constructors

		#region Overriden
		protected override void OnValidate( object element )
		{
			// Accepts only non-null IdReplacement instances, including derived types.
			if( element == null || ( !typeof( IdReplacement ).IsAssignableFrom( element.GetType() ) ) )
			{
				throw new ArgumentException( this.GetType().ToString() +
					" cannot contain '" + ( element == null ? "<null>" : element.ToString() ) +
					"'. It can only contain objects of " + typeof( IdReplacement ).FullName + " type" );
			}

			base.OnValidate( element );
		}

		protected override void OnSet( int index, object oldValue, object newValue )
		{
			// Setting an item by index always throws; to replace an item, remove it and add a new
			// one.
			throw new NotSupportedException();
		}
		#endregion

		public int Add( IdReplacement idReplacement )
		{
			return List.Add( idReplacement );
		}

		public int IndexOf( IdReplacement idReplacement )
		{
			return List.IndexOf( idReplacement );
		}

		public bool Contains( IdReplacement idReplacement )
		{
			return List.Contains( idReplacement );
		}

		public void Remove( IdReplacement idReplacement )
		{
			List.Remove( idReplacement );
		}

		/// <summary>
		/// Indexation.
		/// </summary>
		public IdReplacement this[ int index ]
		{
			get
			{
				return List[ index ] as IdReplacement;
			}
		}

		/// <summary>
		/// Поиск по старому идентификатору.
		/// </summary>
		public IdReplacementCollection FindByOldId( string oldId )
		{
			// Returns a new collection, never null. Ids are compared with ==, which is ordinal and
			// case-sensitive.
			if( Count == 0 ) return new IdReplacementCollection();
			IdReplacementCollection results = new IdReplacementCollection();
			foreach( IdReplacement idReplacement in this )
				if( idReplacement.OldId == oldId )
					results.Add( idReplacement );
			return results;
		}

		/// <summary>
		/// Поиск по новому идентификатору.
		/// </summary>
		public IdReplacementCollection FindByNewId( string newId )
		{
			if( Count == 0 ) return new IdReplacementCollection();
			IdReplacementCollection results = new IdReplacementCollection();
			foreach( IdReplacement idReplacement in this )
				if( idReplacement.NewId == newId )
					results.Add( idReplacement );
			return results;
		}

        /// <summary>
        /// Поиск по признаку упаковки.
        /// </summary>
        public IdReplacementCollection FindByIsPacking(bool isPacking)
        {
            if (Count == 0) return new IdReplacementCollection();
            IdReplacementCollection results = new IdReplacementCollection();
            // Collects every item whose flag equals the argument, keeping their original order.
            foreach (IdReplacement idReplacement in this)
                if (idReplacement.IsPacking == isPacking)
                    results.Add(idReplacement);
            return results;
        }


	}
}

/*
 * Defines a user and a collection of users for a COM-visible warehouse model, with self-written
 * XML serialization. Password and barcode are stored only as the output of MD5.CreatePassword, and
 * each getter falls back to the other when its own field is empty. A user's warehouses are held as
 * an id list, which is resolved lazily into a WarehouseCollection through Environment and kept in
 * sync through ListChanged. The collection rejects duplicate references, Ids, non-empty Names and
 * non-empty barcodes on insert, unless it was created without validation, as the search results
 * are. Lookup by password or barcode accepts either the stored value or MD5.CreatePassword of the
 * input.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Alnotor.Reflect;
using Alnotor.DataCollection.DataAccess;
using Alnotor.DataCollection;
using Alnotor.DataCollection.Xml;
using System.Runtime.Serialization;
using MultiLang;
using System.Collections;
using System.Collections.Specialized;
using System.Reflection;


namespace Alnotor.Warehouse
{
	/// <summary>
	/// Пользователь
	/// </summary>
	[ComVisible(true)]
	[ProgId("Alnotor.Warehouse.User")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[Guid("81034522-38f3-48fd-9828-76f744a39703")]
	[EntityBind("Alnotor.Warehouse.User")]
	[EntityType(EntityTypeCode.ReflectedObject)]
	public class User : Expandable, IXmlSelfSerializable
	{
		#region ComFields
		string id;
		string name;
		string password;
		string description;
		/// <summary>
		/// Internal so that UserCollection can compare the raw stored barcode without the password
		/// fallback of the Barcode getter.
		/// </summary>
		internal string barcode;
		string groupId;

		bool passwordEncrypted = false;
		bool barcodeEncrypted = false;

		bool isExternal = false;

		/// <summary>
		/// Source of truth for warehouse membership; it is serialized and rebuilt from whs whenever
		/// that list changes.
		/// </summary>
		StringCollection warehouseIds = new StringCollection();
		/// <summary>
		/// Lazily created by Warehouses; it stays null until first accessed and is reset to null by
		/// UpdateUser.
		/// </summary>
		WarehouseCollection whs = null;
		#endregion ComFields

		/// <summary>
		/// Конструктор
		/// </summary>
		public User()
		{
		}

		#region Properties
		/// <summary>
		/// Идентификатор пользователя
		/// </summary>
		[Primary]
		[Browsable(false)]
		public string Id
		{
			get
			{
				return id;
			}
			set
			{
				if (id != value)
				{
					id = value;
					this.OnIdChanged();
				}
			}
		}//Id
		/// <summary>
		/// Хук при изменении идентификатора
		/// </summary>
		protected virtual void OnIdChanged()
		{
		}//OnIdChanged

		/// <summary>
		/// Имя пользователя (например Иванов И.И.)
		/// </summary>
		[Primary]
		[Browsable(false)]
		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				if (name != value)
				{
					name = value;
					// The first non-empty Name also becomes the Id when none is set; this assigns
					// the field directly, so OnIdChanged does not fire.
					if (id == null || id.Length == 0)
						id = value;
					this.OnNameChanged();
				}
			}
		}//Name
		/// <summary>
		/// Хук при изменении имени
		/// </summary>
		protected virtual void OnNameChanged()
		{
		}//OnNameChanged

		/// <summary>
		/// Пароль для входа в систему
		/// </summary>
		[Browsable(false)]
		public string Password
		{
			get
			{
				// Returns the barcode field when no password is stored, so a barcode-only user
				// also matches password lookups.
				if (string.IsNullOrEmpty(password))
					return barcode;
				return password;
			}
			set
			{
				if (password != value)
				{
					// Null and empty values are both normalized to "" and not passed through
					// MD5.CreatePassword.
					if (String.IsNullOrEmpty(value))
						password = "";
					else
						password = MD5.CreatePassword(value);
					this.OnPasswordChanged();
				}
			}
		}

		/// <summary>
		/// Exposes the raw password field without the barcode fallback; setting it still goes
		/// through the Password setter.
		/// </summary>
		[Browsable(false)]
		[ComVisible(false)]
		public string PasswordOnly
		{
			get
			{
				return password;
			}
			set
			{
				Password = value;
			}
		}

		/// <summary>
		/// Хук при изменении пароля
		/// </summary>
		protected virtual void OnPasswordChanged()
		{
		}//OnPasswordChanged
		/// <summary>
		/// Описание пользователя (например, "Стажер")
		/// </summary>
		[Browsable(false)]
		public string Description
		{
			get
			{
				return description;
			}
			set
			{
				if (description != value)
				{
					description = value;
					this.OnDescriptionChanged();
				}
			}
		}//Description
		/// <summary>
		/// Хук при изменении описания
		/// </summary>
		protected virtual void OnDescriptionChanged()
		{
		}//OnDescriptionChanged
		/// <summary>
		/// Штрихкод пользователя (обычно связан с его бейджиком)
		/// </summary>
		[Primary]
		[Browsable(false)]
		public string Barcode
		{
			get
			{
				// Symmetric to Password: falls back to the stored password when no barcode is set.
				if (string.IsNullOrEmpty(barcode))
					return password;
				return barcode;
			}
			set
			{
				if (barcode != value)
				{
					if (String.IsNullOrEmpty(value))
						barcode = "";
					else
						barcode = MD5.CreatePassword(value);
					this.OnBarcodeChanged();
				}
			}
		}//Barcode

		/// <summary>
		/// The raw barcode field without the password fallback; UpdateUser and duplicate checks
		/// rely on this form.
		/// </summary>
		[Browsable(false)]
		[ComVisible(false)]
		public string BarcodeOnly
		{
			get
			{
				return barcode;
			}
			set
			{
				Barcode = value;
			}
		}

		/// <summary>
		/// Checks only the barcode field; a user with a password but no barcode counts as empty
		/// here.
		/// </summary>
		[Browsable(false)]
		[ComVisible(false)]
		internal bool IsEmptyBarcodeOnly()
		{
			if (String.IsNullOrEmpty(barcode) || MD5.IsMD5FromEmptyString(barcode))
				return true;
			else
				return false;
		}//IsEmptyBarcodeOnly

		/// <summary>
		/// Uses the Barcode getter, so a stored password makes this false even if no barcode is
		/// set.
		/// </summary>
		[Browsable(false)]
		[ComVisible(false)]
		public bool IsEmptyBarcode()
		{
			if (String.IsNullOrEmpty(Barcode) || MD5.IsMD5FromEmptyString(Barcode))
				return true;
			else
				return false;
		}//IsEmptyBarcode

		/// <summary>
		/// Хук при изменении штрихкода
		/// </summary>
		protected virtual void OnBarcodeChanged()
		{
		}//OnBarcodeChanged

                
                /// <summary>
                /// Является ли пользователь внешним
                /// </summary>
                [LocalizedName("IsExternal", "ru-RU")]
                [LocalizedName("IsExternal", "")]
                [Summary("Явялется ли пользователь внешним", "")]
                public bool IsExternal
                {
                    get
                    {
                        return isExternal;
                    }
                    set
                    {
                        isExternal = value;
                    }
                }

		/// <summary>
		/// Идентификатор группы пользователей, к которой принадлежит данный пользователь
		/// </summary>
		[Browsable(false)]
		public string GroupId
		{
			get { return groupId; }
			set
			{
				if (groupId != value)
				{
					groupId = value;
				}
			}
		}

		/// <summary>
		/// Имя группы пользователей, к которой принадлежит данный пользователь
		/// </summary>
		[Browsable(false)]
		[ReflectionAlias("ИмяГруппы")]
		[XmlSerializable(XmlSerializationType.Attribute)]
		public string GroupName
		{
			// Alias of GroupId; reading or writing either one affects the same field.
			get
			{
				return GroupId;
			}
			set
			{
				GroupId = value;
			}
		}

		/// <summary>
		/// Хук при изменении имени группы
		/// </summary>
		protected virtual void OnGroupNameChanged()
		{
		}//OnGroupNameChanged

		/// <summary>
		/// Список идентификаторов складов
		/// </summary>
		[Browsable(false)]
		public StringCollection WarehouseIds
		{
			get
			{
				return warehouseIds;
			}
		}

		/// <summary>
		/// Список идентификаторов складов (одной строкой)
		/// </summary>
		[Browsable(false)]
		[XmlSerializable(XmlSerializationType.Attribute)]
		public string WarehouseIdsString
		{
			get
			{
				// Joins the ids with '|', for example ["W1","W2"] → "W1|W2".
				return string.Join("|", warehouseIds.ToArray());
			}
			set
			{
				// Empty segments are dropped, so "W1||W2|" yields two ids. A new collection
				// replaces the old one.
				var items = value.Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries);
				this.warehouseIds = new StringCollection(items);
			}
		}

		/// <summary>
		/// Copies ids from the materialized warehouse list, if any; UpdateUser calls it on the
		/// source user before taking its ids.
		/// </summary>
		void RecalkWarehouseIds()
		{
			if (whs == null) return;
			this.warehouseIds = new StringCollection();
			foreach (Warehouse item in whs)
			{
				this.warehouseIds.Add(item.Id);
			}
		}

                [Browsable(false)]
                [XmlSerializable(XmlSerializationType.Attribute)]
		public WarehouseCollection Warehouses
		{
			// The result is cached and subscribed to only when Environment.Current exists.
			// Otherwise a fresh empty collection is returned on every call and nothing is cached.
			get
			{
				if (whs != null) return whs;
				if (Environment.Current == null) return new WarehouseCollection();
				whs = new WarehouseCollection();
				// Ids that Environment.Warehouses cannot resolve are skipped, so the list may be
				// shorter than warehouseIds.
				foreach (string s in warehouseIds)
				{
					Warehouse ww = Environment.Warehouses.FindById(s);
					if (ww != null) whs.Add(ww);
				}
				whs.ListChanged += new ListChangedEventHandler(whs_ListChanged);
				return whs;
			}
		}

		/// <summary>
		/// Rebuilds the id list from the whole collection on any change, not only on the changed
		/// item.
		/// </summary>
		void whs_ListChanged(object sender, ListChangedEventArgs e)
		{
			warehouseIds.Clear();
			foreach (Warehouse w in whs)
				warehouseIds.Add(w.Id);
		}
		#endregion Properties

		public void Encrypt()
		{
		}


		#region IXmlSelfSerializable Members
		/// <summary>
		/// XML reading constructor: attributes are stored as they are in the fields, so password
		/// and barcode keep their stored form rather than being hashed again.
		/// </summary>
		internal User(XmlSerializationSchema schema, XmlSerializationFormatter formater)
		{
			passwordEncrypted = true;
			barcodeEncrypted = true;
			id = formater.ReadAttribute(schema, "id", false);
			name = formater.ReadAttribute(schema, "name", false);
			barcode = formater.ReadAttribute(schema, "barcode", false);
			password = formater.ReadAttribute(schema, "password", false);
			groupId = formater.ReadAttribute(schema, "groupId", false);
			description = formater.ReadAttribute(schema, "description", false);
			// An absent isExternal attribute gives false; text that is not a boolean throws
			// FormatException.
			isExternal = Convert.ToBoolean(formater.ReadAttribute(schema, "isExternal", false));

			// Missing Fields or WarehouseIds nodes leave empty collections, so these members are
			// never null after reading.
			fields = formater.ReadNode(this, schema, "Fields", false) as FieldValueCollection;
			if (fields == null)
				fields = new FieldValueCollection();

			warehouseIds = formater.ReadNode(this, schema, "WarehouseIds", false) as StringCollection;
			if (warehouseIds == null)
				warehouseIds = new StringCollection();

		}

		void IXmlSelfSerializable.WriteObjectData(XmlSerializationSchema schema, XmlSerializationFormatter formater)
		{
			formater.WriteAttribute(schema, "id", this.Id, false);
			formater.WriteAttribute(schema, "name", this.Name, false);
			// The raw fields are written, not the getters with fallback, so reading back restores
			// which of password and barcode was empty.
			formater.WriteAttribute(schema, "barcode", this.barcode, false);
			formater.WriteAttribute(schema, "password", this.password, false);
			formater.WriteAttribute(schema, "groupId", this.GroupId, false);
			formater.WriteAttribute(schema, "description", this.Description, false);
			formater.WriteAttribute(schema, "isExternal", this.isExternal, false);
			if (this.Fields != null && this.Fields.Count > 0)
				formater.WriteNode(schema, "Fields", this.Fields, false);
			formater.WriteNode(schema, "WarehouseIds", this.WarehouseIds, false);
		}
		#endregion

		/// <summary>
		/// Обновляет данные этого пользователя данными другого пользователя
		/// </summary>
		/// <param name="newUser">Данные нового пользователя</param>
		public void UpdateUser(User newUser)
		{
			// Id, Name, Description and GroupId go through their setters so the change hooks fire.
			this.Id = newUser.Id;
			this.Name = newUser.Name;
			// Direct field copies keep the stored values unchanged; the Password and Barcode
			// setters would pass them through MD5.CreatePassword again.
			this.password = newUser.PasswordOnly;
			this.barcode = newUser.BarcodeOnly;
			this.Description = newUser.Description;
			this.GroupId = newUser.GroupId;
			newUser.RecalkWarehouseIds();
			// This user now shares the same StringCollection instance as newUser.
			this.warehouseIds = newUser.warehouseIds;
			// The cached warehouse list is dropped and unsubscribed, so the next Warehouses access
			// rebuilds it from the copied ids.
			if (whs != null)
			{
				whs.ListChanged -= whs_ListChanged;
				whs = null;
			}
		}
	}//User

	/// <summary>
	/// Коллекция пользователей
	/// </summary>
	[ComVisible(true)]
	[ProgId("Alnotor.Warehouse.UserCollection")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[EntityType(EntityTypeCode.Collection)]
	public class UserCollection : BusinessObjectCollection
	{
		/// <summary>
		/// When false, both the type check and all duplicate checks are skipped; search results use
		/// this mode because they only hold users already in a validated collection.
		/// </summary>
		private bool needValidation = true;
		private string version = "";

		/// <summary>
		/// Конструктор
		/// </summary>
		public UserCollection()
		{
		}

		internal UserCollection(bool needValidate)
		{
			this.needValidation = needValidate;
		}

		/// <summary>
		/// "Версия" данных коллекции
		/// </summary>
		public string Version
		{
			get { return version; }
			set { version = value; }
		}

		/// <summary>
		/// Конструктор
		/// </summary>
		public UserCollection(ICollection collection)
		{
			// Every element is type-checked through OnValidate before any is added; the duplicate
			// checks in OnInsert do not run for this path.
			if (collection == null) throw new ArgumentNullException("collection");
			foreach (object o in collection)
				OnValidate(o);
			InnerList.AddRange(collection);
		}

		/// <summary>
		/// Deserialization path that writes the restored array straight into CollectionBase's
		/// private "list" field by reflection, so no validation or insert hooks run.
		/// </summary>
		private UserCollection(SerializationInfo info, StreamingContext context)
		{
			Array items = info.GetValue("_items", typeof(object)) as Array;
			int count = (int)Convertion.Convert(info.GetValue("_count", typeof(string)), typeof(int));
			System.Reflection.FieldInfo fi = typeof(CollectionBase).GetField("list", BindingFlags.NonPublic | BindingFlags.Instance);
			fi.SetValue(this, new ArrayList(items));
		}
		/// <summary>
		/// Тип не должен меняться. Иначе мы получим плохо поддерживаемый код.
		/// </summary>
		/// <param name="element"></param>
		protected override void OnValidate(object element)
		{
			if (needValidation)
			{
				CheckCollectionItemType(element, typeof(User));
			}
			base.OnValidate(element);
		}//OnValidate

		/// <summary>
		/// Контролирует возможность добавления элемента в коллекцию
		/// </summary>
		/// <param name="index">Индекс элемента</param>
		/// <param name="value">Элемент, который будет добавлен в коллекцию.</param>
		protected override void OnInsert(int index, object value)
		{
			if (needValidation)
			{
				// Checks in order: same reference, same Id, same non-empty Name, same non-empty
				// stored barcode; the first match throws ArgumentException.
				if (List.Contains(value))
					throw new ArgumentException(GetType().ToString() + TR.Translate("AZA0rg-4", " cannot contain dublicates."));
				User info = value as User;

				if (this.FindById(info.Id) != null)
					throw new ArgumentException("UserCollection already contains element with Id = " + info.Id.ToString() + ".");

				if (!String.IsNullOrEmpty(info.Name))
					if (this.FindByName(info.Name) != null)
						throw new ArgumentException("UserCollection already contains element with Name = " + info.Name.ToString() + ".");

				// The barcode comparison uses the stored field, which FindByBarcodeOnly also
				// accepts as a direct match.
				if (!info.IsEmptyBarcodeOnly())
					if (this.FindByBarcodeOnly(info.barcode) != null)
						throw new ArgumentException("UserCollection already contains element with Barcode = " + info.barcode.ToString() + ".");
			}

			base.OnInsert(index, value);
		}//OnInsert

		/// <summary>
		/// Хук при отчистке коллекции пользователей
		/// </summary>
		protected override void OnClear()
		{
			base.OnClear();
		}//OnClear

		/// <summary>
		/// Замена элемента коллекции не поддерживается
		/// </summary>
		/// <param name="index">The zero-based index of the element to set</param>
		/// <param name="oldValue">The value to replace with newValue</param>
		/// <param name="newValue">The new value of the element at index</param>
		protected override void OnSet(int index, object oldValue, object newValue)
		{
			// Assigning through the IList indexer always throws; the typed indexer below is
			// read-only.
			throw new NotSupportedException();
		}//OnSet

		#region List elements access
		/// <summary>
		/// Добавляет пользователя в коллекцию
		/// </summary>
		/// <param name="user">Пользователь</param>
		/// <returns>Индекс в коллекции</returns>
		public int Add(User user)
		{
			return List.Add(user);
		}//Add

		/// <summary>
		/// Получает индекс пользователя
		/// </summary>
		/// <param name="user">Пользователь</param>
		/// <returns>Индекс в коллекции</returns>
		public int IndexOf(User user)
		{
			return List.IndexOf(user);
		}//IndexOf

		/// <summary>
		/// Возвращает занчение, показывающее содержит ли коллекция пользователей заданного пользователя
		/// </summary>
		/// <param name="user">Пользователь</param>
		/// <returns>true - содержит / false - нет</returns>
		public bool Contains(User user)
		{
			return List.Contains(user);
		}//Contains

		/// <summary>
		/// Удаляет пользователя из списка
		/// </summary>
		/// <param name="user">Пользователь</param>
		public void Remove(User user)
		{
			List.Remove(user);
		}//Remove

		/// <summary>
		/// Возвращает пользователя по индексу в коллекции
		/// </summary>
		public new User this[int index]
		{
			get
			{
				return List[index] as User;
			}
		}
		#endregion List elements access

		/// <summary>
		/// Ищет пользователя по имени
		/// </summary>
		/// <param name="name">Имя пользователя</param>
		/// <returns>Найденный пользователь</returns>
		public User FindByName(string name)
		{
			// Linear scan; the first user with an exactly equal Name is returned.
			if (this.Count == 0)
				return null;
			foreach (User u in this)
				if (u.Name == name)
					return u;
			return null;
		}

		/// <summary>
		/// Ищет пользователя по идентификатору
		/// </summary>
		/// <param name="id">Идентификатор пользователя</param>
		/// <returns>Найденный пользователь</returns>
		public User FindById(string id)
		{
			if (this.Count == 0)
				return null;
			foreach (User u in this)
				if (u.Id == id)
					return u;
			return null;
		}

		/// <summary>
		/// Ищет пользователей по паролю
		/// </summary>
		/// <param name="password">Пароль</param>
		/// <returns>Пользователи с подходящим паролем</returns>
		public UserCollection FindByPassword(String password)
		{
			if (this.Count == 0)
				return new UserCollection();
			// Matches either the raw input or its MD5.CreatePassword form, against the Password
			// getter, which includes the barcode fallback.
			string encr = MD5.CreatePassword(password);
			UserCollection rv = new UserCollection(false);
			foreach (User u in this)
				if (u.Password == password || u.Password == encr)
					rv.Add(u);
			return rv;
		}//FindByPassword

		/// <summary>
		/// Ищет пользователей по описанию
		/// </summary>
		/// <param name="description">Описание</param>
		/// <returns>Пользователи с подходящим описанием</returns>
		public UserCollection FindByDescription(String description)
		{
			if (this.Count == 0)
				return new UserCollection();
			UserCollection rv = new UserCollection(false);
			foreach (User u in this)
				if (u.Description == description)
					rv.Add(u);
			return rv;
		}//FindByDescription

		/// <summary>
		/// Ищет пользователя по штрихкоду бейджика
		/// </summary>
		/// <param name="barcode">Штрихкод</param>
		/// <returns>Пользователь</returns>
		public User FindByBarcode(string barcode)
		{
			if (this.Count == 0)
				return null;
			string encr = MD5.CreatePassword(barcode);
			foreach (User u in this)
				if (u.barcode == barcode || u.barcode == encr)
					return u;
			// Fallback when no barcode matched: a password match counts only when it is unique and
			// that user has no barcode of its own.
			UserCollection users = FindByPassword(barcode);
			if (users.Count == 1)
			{
				if (string.IsNullOrEmpty(users[0].barcode)) return users[0];
			}
			return null;
		}//FindByBarcode

		/// <summary>
		/// Like FindByBarcode but without the password fallback; used by OnInsert for duplicate
		/// detection.
		/// </summary>
		[ComVisible(false)]
		public User FindByBarcodeOnly(string barcode)
		{
			if (this.Count == 0)
				return null;
			string encr = MD5.CreatePassword(barcode);
			foreach (User u in this)
				if (u.barcode == barcode || u.barcode == encr)
					return u;
			return null;
		}//FindByBarcodeOnly

		/// <summary>
		/// Ищет пользователей по идентификатору группы
		/// </summary>
		/// <param name="groupId">Идентификатор группы</param>
		/// <returns>Пользователи с подходящей группой</returns>
		public UserCollection FindByGroupId(String groupId)
		{
			if (this.Count == 0)
				return new UserCollection();
			// Result collections are built without validation, so adding users there never
			// triggers the duplicate checks.
			UserCollection rv = new UserCollection(false);
			foreach (User u in this)
				if (u.GroupId == groupId)
					rv.Add(u);
			return rv;
		}//FindByGroupId
	}//class UserCollection
}

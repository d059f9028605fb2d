/*
 * Describes one registered data-collection terminal: its identity, battery, user, warehouse,
 * document and cell, plus a display name and extra values kept in the inherited Fields bag. Most
 * properties store into a private field and call a protected virtual On...Changed hook only when
 * the value actually changes, so subclasses can react to edits. A name given by a user travels as
 * a deviceName with a "user_" prefix, and the part after the prefix is kept in customDeviceName,
 * which shields the name from later overwrites. The XML constructor and WriteObjectData are a
 * matching read/write pair over the same attribute names. Clone copies the same fields by hand,
 * and equality and hashing use deviceId alone.
 */
using System;
using Alnotor.Collections;
using Alnotor.DataCollection;
using Alnotor.DataCollection.DataAccess;
using Alnotor.DataCollection.Xml;
using Alnotor.Warehouse;
using Alnotor.Licensing;
using System.Runtime.InteropServices;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Класс, содержащий сведения о терминале сбора данных
	/// </summary>
	[EntityType(EntityTypeCode.Entity)]
	[EntityBind("Alnotor.Warehouse.DeviceInfo")]
	[Summary("Информация о текущем состоянии мобильного терминала, зарегистрированного в системе", "")]
	[LocalizedName("DeviceInfo", LocalizedNameAttribute.LanguageCodes.Russian)]
	[LocalizedName("DeviceInfo", LocalizedNameAttribute.LanguageCodes.Neutral)]
	[Guid("20b7f2a2-8e75-48a1-aee0-ede2f186789e")]
	[ProgId("Alnotor.Warehouse.DeviceInfo")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class DeviceInfo : Expandable, IXmlSelfSerializable
	{
		/// <summary>
		/// ClientVersion and EnvironmentVersion are stored in the Fields bag under these keys
		/// rather than in their own fields, so Clone's field loop and the "Fields" XML node carry
		/// them with no extra code.
		/// </summary>
		const string CLIENT_VERSION_FIELD_NAME = "ClientVersion";
		const string ENV_VERSION_FIELD_NAME = "EnvironmentVersion";		
				
#region Class Members

		/// <summary>
		/// Конструктор.
		/// </summary>
		public DeviceInfo() { }

        /// <summary>
        /// Идентификатор экземпляра приложения.
        /// </summary>
        public string AppInstanceId { get; set; }

		/// <summary>
		/// This is the identity of the terminal. Equals and GetHashCode compare only this value,
		/// and DeviceInfoCollection.OnInsert throws when another element with the same DeviceId is
		/// present, so changing it on an object that is already stored changes how that object is
		/// found.
		/// </summary>
		private		string	deviceId	= null;


		/// <summary>
		/// Уникальный идентификатор терминала. Заполняется самим устройством при регистрации его в системе.
		/// </summary>
		[LocalizedName("DeviceId", LocalizedNameAttribute.LanguageCodes.Russian)]
		[LocalizedName("DeviceId", LocalizedNameAttribute.LanguageCodes.Neutral)]
		[Summary("Уникальный идентификатор терминала. Заполняется самим устройством при регистрации его в системе.", "")]
		[Primary]
		public string DeviceId
		{
			get { return deviceId; }
			set 
			{ 
				// The hook runs only on a real change; assigning the current value again,
				// including null over null, is silent.
				if (deviceId != value)
				{
					deviceId = value;
					OnDeviceIdChanged();
				}
			}
		}
        /// <summary>
        /// DeviceId, очищенный от символов по контрольной сумме.
        /// </summary>
        public string CleanedDeviceId
        {
            // Passes the raw DeviceId to DeviceIdHelper.CleanDeviceId.
            // DeviceInfoCollection.FindByDeviceIdChecksumInsensitive matches on this value, so two
            // ids that clean to the same string count as one terminal there.
            get { return Licensing.DeviceIdHelper.CleanDeviceId(DeviceId); }
        }
		protected virtual void OnDeviceIdChanged() { }

        /// <summary>
        /// Starts as an empty string, not null like the other string fields; DeviceStorage treats
        /// null and empty alike when it carries an older pincode over.
        /// </summary>
        private string pincode = string.Empty;
        /// <summary>
        /// Пинкод терминала, по которому он может самостоятельно подключиться к хосту.
        /// Передается только в случае, если терминал запрошен пользователем из вне.
        /// </summary>
        public string Pincode
        {
            get { return pincode; }
            set
            {
                if (pincode != value)
                {
                    pincode = value;
                    OnPincodeChanged();
                }
            }
        }
        protected virtual void OnPincodeChanged() { }

        private		string	batteryStatus	= null;


		/// <summary>
		/// Уровень заряда батарей.
		/// </summary>
		[LocalizedName("BatteryStatus", LocalizedNameAttribute.LanguageCodes.Russian)]
		[LocalizedName("BatteryStatus", LocalizedNameAttribute.LanguageCodes.Neutral)]
		[Summary("Уровень заряда батарей.", "")]
		public string BatteryStatus
		{
			get { return batteryStatus; }
			set 
			{ 
				if (batteryStatus != value)
				{
					batteryStatus = value;
					OnBatteryStatusChanged();
				}
			}
		}
		protected virtual void OnBatteryStatusChanged() { }

		/// <summary>
		/// DateTime.MinValue is the initial value, and it also remains when the XML constructor
		/// cannot convert the stored attribute.
		/// </summary>
		private		DateTime	lastInfoTime	= DateTime.MinValue;
	
		/// <summary>
		/// Последнее время получения информации о терминале.
		/// </summary>
		[LocalizedName("LastInfoTime", LocalizedNameAttribute.LanguageCodes.Russian)]
		[LocalizedName("LastInfoTime", LocalizedNameAttribute.LanguageCodes.Neutral)]
		[Summary("Последнее время получения информации о терминале.", "")]
		public DateTime LastInfoTime
		{
			get { return lastInfoTime; }
			set 
			{ 
				if (lastInfoTime != value)
				{
					lastInfoTime = value;
					OnLastInfoTimeChanged();
				}
			}
		}
		protected virtual void OnLastInfoTimeChanged() { }
		
		private		string	userId			= null;
	
		/// <summary>
		/// Пользователь, работавший с устройством в момент последнего получения информации о нем.
		/// </summary>
		[LocalizedName("UserId", LocalizedNameAttribute.LanguageCodes.Russian)]
		[LocalizedName("UserId", LocalizedNameAttribute.LanguageCodes.Neutral)]
		[Summary("Пользователь, работавший с устройством в момент последнего получения информации о нем.", "")]
		public string UserId
		{
			get { return userId; }
			set 
			{ 
				if (userId != value)
				{
					userId = value;
					OnUserIdChanged();
				}
			}
		}
		protected virtual void OnUserIdChanged() { }
		
		private		string	warehouseId		= null;
		
		/// <summary>
		/// Идентификатор склада, на котором работает пользователь.
		/// </summary>
		[LocalizedName("WarehouseId", LocalizedNameAttribute.LanguageCodes.Neutral)]
		[Summary("Идентификатор склада, на котором работает пользователь.", "")]
		public string WarehouseId
		{
			get { return warehouseId; }
			set 
			{ 
				if (warehouseId != value)
				{
					warehouseId = value;
					OnWarehouseIdChanged();
				}
			}
		}
		protected virtual void OnWarehouseIdChanged() { }
		
		private		string	documentId		= null;
		
		/// <summary>
		/// Идентификатор документа, с которым работает пользователь.
		/// </summary>
		[LocalizedName("DocumentId", LocalizedNameAttribute.LanguageCodes.Neutral)]
		[Summary("Идентификатор документа, с которым работает пользователь.", "")]
		public string DocumentId
		{
			get { return documentId; }
			set 
			{ 
				if (documentId != value)
				{
					documentId = value;
					OnDocumentIdChanged();
				}
			}
		}
		protected virtual void OnDocumentIdChanged() { }
		
		private		string	cellId			= null;
		
		/// <summary>
		/// Идентификатор последней ячейки, с которой работал пользователь.
		/// </summary>
		[LocalizedName("CellId", LocalizedNameAttribute.LanguageCodes.Neutral)]
		[Summary("Идентификатор последней ячейки, с которой работал пользователь.", "")]
		public string CellId
		{
			get { return cellId; }
			set 
			{ 
				if (cellId != value)
				{
					cellId = value;
					OnCellIdChanged();
				}
			}
		}
		protected virtual void OnCellIdChanged() { }
		
		private		string	deviceName		= null;
		/// <summary>
		/// An empty string means there is no custom name, which is exactly what HasCustomName
		/// tests; deviceName keeps the raw value with its prefix.
		/// </summary>
		private		string	customDeviceName = "";

		/// <summary>
		/// Пользовательское имя устройства.
		/// </summary>
		[LocalizedName("DeviceName", LocalizedNameAttribute.LanguageCodes.Russian)]
		[LocalizedName("DeviceName", LocalizedNameAttribute.LanguageCodes.Neutral)]
		[Summary("Пользовательское имя устройства.", "")]
		public string DeviceName
		{
			get 
			{
				// The custom name wins over the raw value. For example, after assigning
				// "user_Dock1", deviceName holds "user_Dock1" but this getter returns "Dock1".
				if (string.IsNullOrEmpty(customDeviceName))
					return deviceName;
				else
					return customDeviceName;
			}
			set 
			{
				// Once a custom name exists, only a value starting with "user_" can replace it. A
				// plain value or null is dropped without touching either field, so a plain name
				// never clears the custom one.
				if(HasCustomName) // И это не информация с сервера
					if(value == null || !value.StartsWith("user_")) // И это информация не о новом имени
						return;
				
				if(deviceName != value)
				{
					// Substring(5) drops exactly the five characters of "user_". A value of just
					// "user_" leaves customDeviceName empty, so HasCustomName becomes false again.
					// A plain value stored without a custom name leaves customDeviceName empty.
					if(!string.IsNullOrEmpty(value) && value.StartsWith("user_"))
						customDeviceName = value.Substring(5);

					deviceName = value;
					OnDeviceNameChanged();
				}
			}
		}

		/// <summary>
		/// Устройство имело кастомное имя, которое не следует перезаписывать, когда получаешь информацию с сервера.
		/// </summary>
		public bool HasCustomName { get { return !string.IsNullOrEmpty(customDeviceName); } }
		
		/// <summary>
		/// Unlike the fields above, DocumentTypeName, ServerHostedDocument and DeviceIP have plain
		/// setters with no change hook.
		/// </summary>
		private		string	documentTypeName= null;
		
	    public string DocumentTypeName
		{
			get { return documentTypeName; }
			set { documentTypeName = value; }
		}
		
		private		bool	serverHostedDocument= false;

	    public bool ServerHostedDocument
		{
			get { return serverHostedDocument; }
			set { serverHostedDocument = value; }
		}

		private		string	deviceIP		= "";

		public string DeviceIP
		{
			get { return deviceIP; }
			set { deviceIP = value; }
		}
		
		/// <summary>
		/// Имя терминала или, в случае отсутствия последнего, IP адрес.
		/// </summary>
		public string DeviceNameOrIP
		{
			get
			{
				// The test looks at the raw deviceName field while the result comes from the
				// DeviceName getter, so a custom name is returned without its prefix. An empty
				// deviceName falls back to deviceIP, which defaults to "".
				if(string.IsNullOrEmpty(deviceName))
					return deviceIP;
				else
					return DeviceName;
			}
		}
		
		/// <summary>
		/// Описание устройства (Пользователь + DeviceId)
		/// </summary>
		public string UniqueDescr
		{
			get 
			{
				// For example, userId "u1" with deviceId "D42" gives "u1, D42", and with an empty
				// deviceId the display name is used instead. A null userId contributes nothing,
				// giving ", D42".
				string result = userId;

				if(string.IsNullOrEmpty(deviceId))
					result += ", " + DeviceName;
				else
					result += ", " + deviceId;

				return result;
			}
		}
		/// <summary>
		/// Группа пользователя, работающего с устройством.
		/// Полезно при авторизации в Мастер-хосте, когда пользователь может быть создан только в одной базе,
		/// но его группа различается в разных базах
		/// </summary>
		public string UserGroupId { get; set; }
        /// <summary>
        /// Документ, с которым работает пользователь
        /// </summary>
		public DocumentDescription Document { get; set; }

		protected virtual void OnDeviceNameChanged() { }

        [XmlSerializable(XmlSerializationType.Default)]
        [Common.API.ApiNonSerializable(Alnotor.Common.API.ApiNonSerializableAttribute.ApiNonSerializableType.Binary)]
        public string ClientVersion
        {
            // Both accessors go through the Fields bag; "as string" yields null when the stored
            // value is not a string.
            get { return Fields[CLIENT_VERSION_FIELD_NAME] as string; }
            set { Fields[CLIENT_VERSION_FIELD_NAME] = value; }
        }

        [XmlSerializable(XmlSerializationType.Default)]
        [Common.API.ApiNonSerializable(Alnotor.Common.API.ApiNonSerializableAttribute.ApiNonSerializableType.Binary)]
        public string EnvironmentVersion
        {
            get { return Fields[ENV_VERSION_FIELD_NAME] as string; }
            set { Fields[ENV_VERSION_FIELD_NAME] = value; }
        }
        
        /// <summary>
		/// Получить копию объекта
		/// </summary>
		/// <returns>Копия объекта <see cref="DeviceInfo"/></returns>
		public DeviceInfo Clone()
		{	
			// The backing fields are assigned directly, so none of the On...Changed hooks fire on
			// the copy.
			DeviceInfo newObj = new DeviceInfo();

			// customDeviceName is copied too, so the clone keeps HasCustomName and the custom name.
			newObj.batteryStatus = this.batteryStatus;
			newObj.cellId = this.cellId;
			newObj.deviceId = this.deviceId;
			newObj.pincode = this.pincode;
			newObj.deviceIP = this.deviceIP;
			newObj.deviceName = this.deviceName;
			newObj.customDeviceName = this.customDeviceName;
			newObj.documentId = this.documentId;
			newObj.documentTypeName = this.documentTypeName;
			newObj.lastInfoTime = this.lastInfoTime;
			newObj.serverHostedDocument = this.serverHostedDocument;
			newObj.userId = this.userId;
			newObj.warehouseId = this.warehouseId;
            newObj.UserGroupId = this.UserGroupId;

            // The Document gets its own copy through DocumentDescription.Clone, and a null
            // Document stays null on the clone.
            if (this.Document != null)
                newObj.Document = this.Document.Clone();

            // Extra values, including ClientVersion and EnvironmentVersion, are copied entry by
            // entry into the clone's own bag; the values themselves are assigned, not cloned.
            foreach (FieldValue fv in Fields)
				newObj.Fields[fv.FieldName] = fv.Value;

			return newObj;
		}

        /// <summary>
        /// Конструктор DeviceInfo.
        /// </summary>
        /// <param name="schema">Схема данных XmlSerializationSchema.</param>
        /// <param name="formater">Объект XmlSerializationFormatter.</param>
        public DeviceInfo(XmlSerializationSchema schema, XmlSerializationFormatter formater)
        {
            // Fields are filled directly, so no change hooks run while reading. The attribute
            // names must match the ones WriteObjectData writes.
            batteryStatus = formater.ReadAttribute(schema, "batteryStatus", false);
            cellId = formater.ReadAttribute(schema, "cellId", false);
            deviceId = formater.ReadAttribute(schema, "deviceId", false);
            pincode = formater.ReadAttribute(schema, "pincode", false);
            deviceIP = formater.ReadAttribute(schema, "deviceIP", false);
            deviceName = formater.ReadAttribute(schema, "deviceName", false);
            // Only deviceName is stored, so the custom name is rebuilt here from its "user_"
            // prefix; for example, "user_Dock1" restores customDeviceName "Dock1".
            if (!string.IsNullOrEmpty(deviceName) && deviceName.StartsWith(@"user_"))
                customDeviceName = deviceName.Substring(5);
            documentId = formater.ReadAttribute(schema, "documentId", false);
            documentTypeName = formater.ReadAttribute(schema, "documentTypeName", false);
            
			// A missing or unconvertible value is swallowed and lastInfoTime keeps
			// DateTime.MinValue; in the same way, serverHostedDocument stays false below.
			try { lastInfoTime = (DateTime)Convertion.Convert(formater.ReadAttribute(schema, "lastInfoTime", false), typeof(DateTime)); }
            catch { }

            try { serverHostedDocument = Convertion.ToBoolean(formater.ReadAttribute(schema, "serverHostedDocument", false)); }
            catch { }
            
            userId = formater.ReadAttribute(schema, "userId", false);
            warehouseId = formater.ReadAttribute(schema, "warehouseId", false);

			// A failed or absent "Fields" node leaves fields null, and the check that follows
			// replaces null with an empty collection.
			try { fields = formater.ReadNode(this, schema, "Fields", false) as FieldValueCollection; }
			catch { }

			if (fields == null)
				fields = new FieldValueCollection();

            // Document stays null when the node is missing or unreadable.
            try { Document = formater.ReadNode(this, schema, "Document", false) as DocumentDescription; }
            catch { }
        }

        /// <summary>
        /// WriteObjectData.
        /// </summary>
        /// <param name="schema">Схема данных XmlSerializationSchema.</param>
        /// <param name="formater">Объект XmlSerializationFormatter.</param>
        public void WriteObjectData(XmlSerializationSchema schema, XmlSerializationFormatter formater)
        {
            // Writes the same attribute names the XML constructor reads. customDeviceName needs no
            // attribute of its own because the prefixed deviceName carries it.
            formater.WriteAttribute(schema, "batteryStatus", batteryStatus, false);
            formater.WriteAttribute(schema, "cellId", cellId, false);
            formater.WriteAttribute(schema, "deviceId", deviceId, false);
            formater.WriteAttribute(schema, "pincode", pincode, false);
            formater.WriteAttribute(schema, "deviceIP", deviceIP, false);
            formater.WriteAttribute(schema, "deviceName", deviceName, false);
            formater.WriteAttribute(schema, "documentId", documentId, false);
            formater.WriteAttribute(schema, "documentTypeName", documentTypeName, false);
            formater.WriteAttribute(schema, "lastInfoTime", lastInfoTime, false);
            formater.WriteAttribute(schema, "serverHostedDocument", serverHostedDocument, false);
            formater.WriteAttribute(schema, "userId", userId, false);
            formater.WriteAttribute(schema, "warehouseId", warehouseId, false);
            // The Fields node is written only when it has entries and the Document node only when
            // it is set; the reading constructor copes with either one being absent.
            if ((fields != null) && (fields.Count > 0))
                formater.WriteNode(schema, "Fields", fields, false);

            if(Document != null)
                formater.WriteNode(schema, "Document", Document, false);
        }
        /// <summary>
        /// Проверить на равенство.
        /// </summary>
        /// <param name="obj">для сравнения.</param>
        /// <returns>Вернет <c>true</c>, если равен второму объекту.</returns>
        public override bool Equals(object obj)
        {
            // Anything that is not a DeviceInfo, null included, is unequal. Two instances match
            // when their deviceId strings are equal and all other data is ignored, so two objects
            // with a null deviceId are equal.
            if (!(obj is DeviceInfo))
                return false;
            DeviceInfo di = (DeviceInfo)obj;
            return this.deviceId == di.deviceId;
        }
        /// <summary>
        /// Получить HashCode объекта.
        /// </summary>
        /// <returns>HashCode объекта.</returns>
        public override int GetHashCode()
        {
            // A null deviceId hashes to 0, which is consistent with Equals treating two null ids
            // as equal.
            return deviceId == null ? 0 : deviceId.GetHashCode();
        }

        /// <summary>
        /// Создает DeviceInfo для текущего сервера
        /// </summary>
        public static DeviceInfo CreateServerDeviceInfo()
        {
            // Builds an entry for the local server with a fixed id, the loopback address and a
            // name without the "user_" prefix, so HasCustomName is false.
            DeviceInfo di = new DeviceInfo();
            di.DeviceId = "ZalvaVikSERVER";
            di.DeviceIP = "127.0.0.1";
            di.DeviceName = "ZalvaVik SERVER";

            return di;
        }
	    #endregion
	}
}

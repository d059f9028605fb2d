/*
 * Describes the current state of one mobile terminal as an entity whose properties come from two
 * kinds of storage. Identity and session values such as device, user, warehouse, document and cell
 * sit in private fields, and most of their setters call an overridable hook only when the value
 * really changes. Radio, network and version details are not stored in fields but read from and
 * written to the inherited Fields collection under fixed string keys. A static GeneralFields row
 * is shared by every instance.
 */
using System;
using System.Runtime.InteropServices;
using Alnotor.DataCollection;
using Alnotor.DataCollection.Xml;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// The attributes carry entity metadata. DeviceId, marked Primary, acts as the key and the
    /// other members describe the terminal's last reported state.
    /// </summary>
    [Guid("20b7f2a2-8e75-48a1-aee0-ede2f186789e")]
    [SummaryAttribute("Информация о текущем состоянии мобильного терминала, зарегистрированного в системе", "")]
    [EntityBind("Alnotor.Warehouse.DeviceInfo")]
    [EntityType(EntityTypeCode.Table)]
    [LocalizedNameAttribute("DeviceInfo", "ru-RU")]
    [LocalizedNameAttribute("DeviceInfo", "")]
    [Intellisense(true)]
    public class DeviceInfo : Expandable
    {  
        string deviceId;
        /// <summary>
        /// Static, so one Row serves all DeviceInfo instances. It is created lazily by
        /// GeneralFields rather than here.
        /// </summary>
        static Row generalFields;
        /// <summary>
        /// Starts as a non-null string, so a freshly built object already differs from null.
        /// Assigning null to Pincode therefore counts as a change and fires OnPincodeChanged.
        /// </summary>
        string pincode = string.Empty;
        string deviceIP = "";
        string batteryStatus;
        DateTime lastInfoTime;
        string userId;
        string warehouseId;
        string documentId;
        string documentTypeName;
        bool serverHostedDocument;
        string cellId;
        string deviceName;

        /// <summary>
        /// These constants are the keys under which the extended properties below are kept in
        /// Fields. Renaming one makes the matching getter miss values that were stored under the
        /// old key.
        /// </summary>
        const string GSM_SIGNAL_STRENGTH_FIELD_NAME = "GSMSignalStrength"; 

        const string GSM_IMEI_FIELD_NAME = "IMEI"; 
        const string GSM_SID_FIELD_NAME = "GSMSubscriberID"; 
        const string GSM_OPERATOR_NAME_FIELD_NAME = "GSMOperatorName"; 

        const string CLIENT_VERSION_FIELD_NAME = "ClientVersion"; 
        const string ENV_VERSION_FIELD_NAME = "EnvironmentVersion"; 

        const string WIFI_SIGNAL_STRENGTH_FIELD_NAME = "WifiSignalStrength"; 
        const string WIFI_STATION_NAME_FIELD_NAME = "WifiNetworkStationName"; 


        [Intellisense(false)]
        public DeviceInfo()
            : base()
        {
        }

        /// <summary>
        /// Идентификатор запущенного экземпляра приложения.
        /// </summary>
        public string AppInstanceId { get; set; }

        /// <summary>
        /// Builds the shared row on the first read and returns that same object on every later
        /// read, so a caller that changes its contents changes it for every DeviceInfo.
        /// </summary>
        public static Row GeneralFields
        {
            get
            {
                if (generalFields == null)
                    generalFields = new Row();
                return generalFields;
            }
        }

        public bool HasDeviceLicense { get; set; }

        /// <summary>
        /// Дата, которой экспиряет лицензия на устройство.
        /// </summary>
        public DateTime DeviceLicenseExpires { get; set; }

        public DateTime DeviceSupportUntilDate { get; set; }

        /// <summary>
        /// Уникальный идентификатор терминала. Заполняется самим устройством при регистрации его в системе.
        /// </summary>
        [LocalizedNameAttribute("DeviceId", "ru-RU")]
        [LocalizedNameAttribute("DeviceId", "")]
        [SummaryAttribute("Уникальный идентификатор терминала. Заполняется самим устройством при регистрации его в системе.", "")]
        [Primary]
        public string DeviceId
        {
            get { return deviceId; }
            set
            {
                // The hook runs only when the new value differs. Assigning the current id again
                // does nothing, and string != compares text, so an equal copy of the string does
                // not count as a change.
                if (deviceId != value)
                {
                    deviceId = value;
                    OnDeviceIdChanged();
                }
            }
        }

        /// <summary>
        /// Empty here. Because it is called after deviceId has been updated, an override that reads
        /// DeviceId sees the new value.
        /// </summary>
        protected virtual void OnDeviceIdChanged()
        {
        }

        

        /// <summary>
        /// Пинкод терминала для авторизации
        /// </summary>
        public string Pincode
        {
            get { return pincode; }
            set
            {
                // Same guard as DeviceId: OnPincodeChanged fires only on a real change, after the
                // field already holds the new pincode.
                if (pincode != value)
                {
                    pincode = value;
                    OnPincodeChanged();
                }
            }
        }
        protected virtual void OnPincodeChanged()
        {
        }

        /// <summary>Уровень заряда батарей.</summary>
        [LocalizedNameAttribute("BatteryStatus", "ru-RU")]
        [LocalizedNameAttribute("BatteryStatus", "")]
        [SummaryAttribute("Уровень заряда батарей.", "")]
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
        protected virtual void OnBatteryStatusChanged()
        {
        }

        /// <summary>
        /// Последнее время получения информации о терминале.
        /// </summary>
        [LocalizedNameAttribute("LastInfoTime", "ru-RU")]
        [LocalizedNameAttribute("LastInfoTime", "")]
        [SummaryAttribute("Последнее время получения информации о терминале.", "")]
        public DateTime LastInfoTime
        {
            get { return lastInfoTime; }
            set
            {
                // DateTime != compares the tick value, so setting an identical timestamp again
                // does not raise OnLastInfoTimeChanged.
                if (lastInfoTime != value)
                {
                    lastInfoTime = value;
                    OnLastInfoTimeChanged();
                }
            }
        }
        protected virtual void OnLastInfoTimeChanged()
        {
        }

        /// <summary>
        /// Пользователь, работавший с устройством в момент последнего получения информации о нем.
        /// </summary>
        [LocalizedNameAttribute("UserId", "ru-RU")]
        [LocalizedNameAttribute("UserId", "")]
        [SummaryAttribute("Пользователь, работавший с устройством в момент последнего получения информации о нем.", "")]
        public string UserId
        {
            get { return userId; }
            set
            {
                // Same change-only pattern. OnUserIdChanged sees the new user id already stored.
                if (userId != value)
                {
                    userId = value;
                    OnUserIdChanged();
                }
            }
        }
        protected virtual void OnUserIdChanged()
        {
        }

        [LocalizedNameAttribute("WarehouseId", "")]
        public string WarehouseId
        {
            get { return warehouseId; }
            set
            {
                // OnWarehouseIdChanged fires only when the warehouse id actually differs from the
                // stored one.
                if (warehouseId != value)
                {
                    warehouseId = value;
                    OnWarehouseIdChanged();
                }
            }
        }

        protected virtual void OnWarehouseIdChanged()
        {
        }

        [LocalizedNameAttribute("DocumentId", "")]
        public string DocumentId
        {
            get { return documentId; }
            set
            {
                // The document id follows the change-only pattern, but DocumentTypeName and
                // ServerHostedDocument below do not, so updating those raises no notification.
                if (documentId != value)
                {
                    documentId = value;
                    OnDocumentIdChanged();
                }
            }
        }

        /// <summary>
        /// A plain stored value with no change hook and no equality check.
        /// </summary>
        public string DocumentTypeName
        {
            get { return documentTypeName; }
            set { documentTypeName = value; }
        }

        public bool ServerHostedDocument
        {
            get { return serverHostedDocument; }
            set { serverHostedDocument = value; }
        }

        /// <summary>
        /// Like DocumentTypeName, this stores the value directly and notifies nothing.
        /// </summary>
        public string DeviceIP
        {
            get { return deviceIP; }
            set { deviceIP = value; }
        }

        /// <summary>
        /// An auto-property with no backing field and no hook. It changes silently.
        /// </summary>
        public string UserGroupId { get; set; }

        protected virtual void OnDocumentIdChanged()
        {
        }

        [LocalizedNameAttribute("CellId", "")]
        public string CellId
        {
            get { return cellId; }
            set
            {
                // Only a different cell id triggers OnCellIdChanged.
                if (cellId != value)
                {
                    cellId = value;
                    OnCellIdChanged();
                }
            }
        }

        protected virtual void OnCellIdChanged()
        {
        }

        /// <summary>
        /// Имя устройства
        /// </summary>
        [LocalizedNameAttribute("DeviceName", "ru-RU")]
        [LocalizedNameAttribute("DeviceName", "")]        
        public string DeviceName
        {
            get { return deviceName; }
            set
            {
                // Equal names are ignored; only a differing value is stored and passed on to
                // OnDeviceNameChanged.
                if(deviceName != value)
                {
                    deviceName = value;
                    OnDeviceNameChanged();
                }
            }
        }

        protected virtual void OnDeviceNameChanged()
        {           
        }        

        /// <summary>
        /// Held as a separate object next to DocumentId and DocumentTypeName. The setter does not
        /// keep them in step with each other.
        /// </summary>
        public DocumentDescription Document { get; set; }

        [XmlSerializable(XmlSerializationType.ExpressProviderType)]
        public string IMEI
        {
            // Reads from Fields by key. The as cast returns null when the stored value is null or
            // is not a string, so a value of any other type reads back as null.
            get { return Fields[GSM_IMEI_FIELD_NAME] as string; }
            // Writes go through SetOrRemoveNullableField with the same key the getter reads, so a
            // value set here is what IMEI returns.
            set { SetOrRemoveNullableField(GSM_IMEI_FIELD_NAME, value); }
        }

        [XmlSerializable(XmlSerializationType.ExpressProviderType)]
        public string GSMSubscriberID
        {
            get { return Fields[GSM_SID_FIELD_NAME] as string; }
            set { SetOrRemoveNullableField(GSM_SID_FIELD_NAME, value); }
        }

        [XmlSerializable(XmlSerializationType.ExpressProviderType)]
        public string GSMOperatorName
        {
            get { return Fields[GSM_OPERATOR_NAME_FIELD_NAME] as string; }
            set { SetOrRemoveNullableField(GSM_OPERATOR_NAME_FIELD_NAME, value); }
        }

        /// <summary>
        /// GSM сигнал, может отсутствовать
        /// </summary>
        [XmlSerializable(XmlSerializationType.ExpressProviderType)]
        public int? GSMSignalStrength
        {
            // The as int? cast yields null unless the stored object is a boxed int. For example, a
            // stored long 42 reads back as null, not 42.
            get { return Fields[GSM_SIGNAL_STRENGTH_FIELD_NAME] as int?; }
            // Takes a nullable int, so callers pass null when the signal level was not reported.
            // This matches the summary's note that the value may be absent.
            set { SetOrRemoveNullableField(GSM_SIGNAL_STRENGTH_FIELD_NAME, value); }
        }

        /// <summary>
        /// WiFi базовая станция, сигнал от которой уловлен. Может отсутствовать
        /// </summary>
        [XmlSerializable(XmlSerializationType.ExpressProviderType)]
        public string WifiNetworkStationName
        {
            // Same string lookup as IMEI, under the Wi-Fi station key.
            get { return Fields[WIFI_STATION_NAME_FIELD_NAME] as string; }
            set { SetOrRemoveNullableField(WIFI_STATION_NAME_FIELD_NAME, value); }
        }

        /// <summary>
        /// Уровень сигнала WiFi базовой станции. Может отсутствовать
        /// </summary>
        [XmlSerializable(XmlSerializationType.ExpressProviderType)]
        public int? WifiSignalStrength
        {
            // Same int? rule as GSMSignalStrength: only a boxed int comes back as a number.
            get { return Fields[WIFI_SIGNAL_STRENGTH_FIELD_NAME] as int?; }
            set { SetOrRemoveNullableField(WIFI_SIGNAL_STRENGTH_FIELD_NAME, value); }
        }

        /// <summary>
        /// Версия клиентской части
        /// </summary>
        [XmlSerializable(XmlSerializationType.ExpressProviderType)]
        public string ClientVersion
        {
            // The client version lives in Fields, not in a private field, so it is stored only
            // under the ClientVersion key.
            get { return Fields[CLIENT_VERSION_FIELD_NAME] as string; }
            set { SetOrRemoveNullableField(CLIENT_VERSION_FIELD_NAME, value); }
        }

        /// <summary>
        /// Версия среды исполнения мобильного терминала
        /// </summary>
        [XmlSerializable(XmlSerializationType.ExpressProviderType)]
        public string EnvironmentVersion
        {
            // Same pattern, keyed by EnvironmentVersion. A non-string value there reads back as
            // null.
            get { return Fields[ENV_VERSION_FIELD_NAME] as string; }
            set { SetOrRemoveNullableField(ENV_VERSION_FIELD_NAME, value); }
        }
        
    }
}

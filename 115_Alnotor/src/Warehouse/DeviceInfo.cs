/*
 * Describes one device and the document, user, warehouse and cell it is tied to. Core values live
 * in private fields. Their setters call a virtual On...Changed hook only when the value actually
 * changes. Extra values such as licence, RFID, GSM, Wifi and versions are read from the inherited
 * Fields collection and tolerate missing or differently typed entries. The XML constructor and
 * WriteObjectData use the same attribute names, so writing an object and reading it back restores
 * these fields. A device name starting with "user_" marks a custom name that later plain names
 * cannot overwrite.
 */
using System;
using System.Runtime.InteropServices;
using Alnotor.DataCollection;
using Alnotor.DataCollection.Xml;
using Alnotor.MultiLang;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// This DeviceInfo should have same properties as EntityInfo
    /// </summary>
    [EntityType(EntityTypeCode.Document)]
    [EntityBind("Alnotor.Warehouse.DeviceInfo")]
    [Guid("20b7f2a2-8e75-48a1-aee0-ede2f186789e")]
    [ComVisible(true)]
    [ProgId("Alnotor.Warehouse.DeviceInfo")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class DeviceInfo : Expandable,IXmlSelfSerializable
    {
        /// <summary>
        /// Leaves most strings null. Pincode, deviceIP and customDeviceName start as empty strings,
        /// and lastInfoTime starts as DateTime.MinValue.
        /// </summary>
        public DeviceInfo() { }
        public string AppInstanceId { get; set; }
        
        private string deviceId;
        /// <summary>
        /// DeviceInfoCollection uses DeviceId to reject a second device that has the same id.
        /// </summary>
        [Primary]
        public string DeviceId
        { 
            get
            {
                return deviceId;
            }
            set
            {
                // Strings compare by value, so assigning an equal string does not run the hook;
                // the other setters follow the same pattern.
                if (deviceId != value)
                {
                    deviceId = value;
                    OnDeviceIdChanged();
                }
            }
        }
        protected virtual void OnDeviceIdChanged(){}

        /// <summary>
        /// Starts as an empty string rather than null, unlike the other identifiers.
        /// </summary>
        private string pincode = string.Empty;
        public string Pincode
        {
            get
            {
                return pincode;
            }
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

        private string batteryStatus;
        public string BatteryStatus
        { 
            get
            {
                return batteryStatus;
            }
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

        private DateTime lastInfoTime;
        public DateTime LastInfoTime
        { 
            get
            {
                return lastInfoTime;
            }
            set
            {
                // DateTime equality compares ticks, so a value that differs only in Kind counts as
                // unchanged and fires no hook.
                if (lastInfoTime != value)
                {
                    lastInfoTime = value;
                    OnLastInfoTimeChanged();
                }
            }
        }

        protected virtual void OnLastInfoTimeChanged() { }

        private string userId;
        public string UserId
        { 
            get
            {
                return userId;
            }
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

        private string warehouseId;
        public string WarehouseId
        { 
            get
            {
                return warehouseId;
            }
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

        private string documentId;
        public string DocumentId
        { 
            get
            {
                return documentId;
            }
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

        private string cellId;
        public string CellId
        { 
            get
            {
                return cellId;
            }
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

        private string deviceName;
        /// <summary>
        /// Holds the part of a "user_"-prefixed name after the prefix. While it is non-empty, the
        /// getter returns it instead of the raw deviceName.
        /// </summary>
        private string customDeviceName = "";
        public string DeviceName
        { 
            get
            {
                // For example, after setting "user_Scanner" the getter returns "Scanner"; with no
                // custom name it returns deviceName, which may be null.
                if (string.IsNullOrEmpty(customDeviceName)) 
                    return deviceName;

                return customDeviceName;
            }
            set
            {
                // Once a custom name exists, only another "user_" value can replace it. Null or
                // plain names are silently ignored.
                if (HasCustomName && (value == null || !(value.StartsWith("user_"))))
                    return;

                if (deviceName != value)
                {
                    // Setting exactly "user_" gives an empty custom name, so HasCustomName stays
                    // false and the getter returns "user_".
                    if (!string.IsNullOrEmpty(value) && value.StartsWith("user_"))
                        customDeviceName = value.Substring(5);
                    // The full prefixed string is kept, so WriteObjectData writes it as it is and
                    // the XML constructor can derive the custom name again.
                    deviceName = value;
                    OnDeviceNameChanged();
                }
            }
        }

        public bool HasCustomName
        {
            get { return !string.IsNullOrEmpty(customDeviceName); }
        }

        protected virtual void OnDeviceNameChanged() { }

        private string documentTypeName;
        public string DocumentTypeName
        {
            get
            {
                return documentTypeName;
            }
            // Unlike the properties above, this setter and the next two have no change check and
            // no hook.
            set
            {
                documentTypeName = value;
            }
        }

        //defaultvalue = false
        private bool serverHostedDocument = false;
        public bool ServerHostedDocument
        {
            get
            {
                return serverHostedDocument;
            }
            set
            {
                serverHostedDocument = value;
            }
        }

        //default value = ""
        private string deviceIP = "";
        public string DeviceIP
        {
            get
            {
                return deviceIP;
            }
            set
            {
                deviceIP = value;
            }
        }

        public string UserGroupId { get; set; }
        public DocumentDescription Document { get; set; }
      

        public  bool Licensed
        {
            get
            {
                // A null value gives false. A bool is returned as it is, and a string goes through
                // bool.TryParse, so "True" and "false" work in any case. Any other type yields
                // false.
                object val= Fields["licensed"];
                if (val == null)
                    return false;
                else if (val is bool) return (bool)val;
                else if (val is string)
                {
                    bool b;
                    if (bool.TryParse(val as string, out b))
                        return b;
                    else
                        return false;
                }
                return false;

            }
        }


        public bool RfidEnabled
        {
            get
            {
                // Same rules as Licensed, except that other types go through Convert.ToBoolean: an
                // int 1 gives true, 0 gives false, and anything that cannot be converted gives
                // false.
                object val = Fields["rfidEnabled"];
                if (val == null)
                    return false;
                else if (val is bool) return (bool)val;
                else if (val is string)
                {
                    bool b;
                    if (bool.TryParse(val as string, out b))
                        return b;
                    else
                        return false;
                }
                else
                {
                    try
                    {
                        return Convert.ToBoolean(val);
                    }
                    catch
                    {
                        return false;
                    }
                }
            }
        }

        [XmlSerializable()]
        public string IMEI
        {
            // The "as string" cast yields null when the entry is null or is not a string.
            get { return Fields[GSM_IMEI_FIELD_NAME] as string; }
        }

        [XmlSerializable()]
        public string GSMSubscriberID
        {
            get { return Fields[GSM_SID_FIELD_NAME] as string; }
        }

        /// <summary>
        /// These names are the keys into Fields, shared by each getter and setter pair below.
        /// </summary>
        private const string GSM_SIGNAL_STRENGTH_FIELD_NAME = "GSMSignalStrength";
        private const string GSM_IMEI_FIELD_NAME = "IMEI";
        private const string GSM_SID_FIELD_NAME = "GSMSubscriberID";
        private const string GSM_OPERATOR_NAME_FIELD_NAME = "GSMOperatorName";
        private const string CLIENT_VERSION_FIELD_NAME = "ClientVersion";
        private const string ENV_VERSION_FIELD_NAME = "EnvironmentVersion";
        private const string WIFI_SIGNAL_STRENGTH_FIELD_NAME = "WifiSignalStrength";
        private const string WIFI_STATION_NAME_FIELD_NAME = "WifiNetworkStationName";

        /// <summary>
        /// Get or set GSM operator name. GSM signal is reported by device.
        /// </summary>
        [XmlSerializable()]
        public string GSMOperatorName
        {
            get { return Fields[GSM_OPERATOR_NAME_FIELD_NAME] as string; }
            // Writes through the inherited helper under the same key the getter reads.
            set { SetOrRemoveNullableField(GSM_OPERATOR_NAME_FIELD_NAME, value); }
        }

        /// <summary>
        /// Get GSM operator signal strength. GSM signal is reported by device. Can be null. Value in percent.
        /// </summary>
        [XmlSerializable()]
        public int? GSMSignalStrength
        {
            // The "as int?" cast yields null unless the stored value is a boxed int, so a long or
            // a string reads as no value.
            get { return Fields[GSM_SIGNAL_STRENGTH_FIELD_NAME] as int?; }
        }

        [XmlSerializable()]
        public string GSMShortDescription
        {
            get
            {
                // Returns the translated "No network" only when there is no operator name and the
                // strength is missing or at most 0. A name of "Net" with no strength gives "Net
                // (0%)", and no name with a strength of 40 gives " (40%)".
                if (String.IsNullOrEmpty(GSMOperatorName) && (!GSMSignalStrength.HasValue || GSMSignalStrength.Value <= 0)) 
                    return TR.Translate("AmxCaw-453", "No network");
                return String.Format("{0} ({1}%)", GSMOperatorName, (GSMSignalStrength.HasValue ? GSMSignalStrength.Value : 0));
            }
        }

        /// <summary>
        /// Get or set Wifi network station name. Wifi signal is reported by device.
        /// </summary>
        [XmlSerializable()]
        public string WifiNetworkStationName
        {
            get { return Fields[WIFI_STATION_NAME_FIELD_NAME] as string; }
            set { SetOrRemoveNullableField(WIFI_STATION_NAME_FIELD_NAME, value); }
        }


        /// <summary>
        /// Get or set Wifi signal strength. Wifi signal is reported by device. Value in percents.
        /// </summary>
        [XmlSerializable()]
        public int? WifiSignalStrength
        {
            get { return Fields[WIFI_SIGNAL_STRENGTH_FIELD_NAME] as int?; }
            set { SetOrRemoveNullableField(WIFI_SIGNAL_STRENGTH_FIELD_NAME, value); }
        }

        [XmlSerializable()]
        public string WifiShortDescription
        {
            get
            {
                // Same rule as the GSM text: no station name and a missing or non-positive
                // strength gives "No network", otherwise "name (n%)".
                if (String.IsNullOrEmpty(WifiNetworkStationName) && (!WifiSignalStrength.HasValue || WifiSignalStrength.Value <= 0))
                    return TR.Translate("AmxCaw-453", "No network");
                return String.Format("{0} ({1}%)", WifiNetworkStationName, (WifiSignalStrength.HasValue ? WifiSignalStrength.Value : 0));
            }
        }
        #region Client Version

        /// <summary>
        /// Version of client (human readable converted version number). Can be null.
        /// </summary>
        [XmlSerializable]
        public string ClientVersion
        {
            get { return Fields[CLIENT_VERSION_FIELD_NAME] as string; }
        }

        /// <summary>
        /// Version of environment (human readable converted version number). Can be null.
        /// </summary>
        [XmlSerializable]
        public string EnvironmentVersion
        {
            get { return Fields[ENV_VERSION_FIELD_NAME] as string; }
        }

        #endregion


        #region ISerializableCollectible Members

        /// <summary>
        /// Assigns fields directly rather than through the setters, so no change hooks run while
        /// reading. Attributes that are missing take whatever ReadAttribute returns for them.
        /// </summary>
        public DeviceInfo(XmlSerializationSchema schema, XmlSerializationFormatter formater)
        {
            batteryStatus = formater.ReadAttribute( schema, "batteryStatus", false);
            cellId =  formater.ReadAttribute( schema, "cellId", false);
            deviceId =  formater.ReadAttribute( schema, "deviceId", false);
            pincode = formater.ReadAttribute(schema, "pincode", false);
            deviceIP = formater.ReadAttribute(schema, "deviceIP", false);
            deviceName =  formater.ReadAttribute( schema, "deviceName", false);
            // Rebuilds the custom name with the same prefix rule as the DeviceName setter.
            if (!string.IsNullOrEmpty(deviceName) && deviceName.StartsWith("user_"))
                customDeviceName = deviceName.Substring(5);
            documentId =  formater.ReadAttribute( schema, "documentId", false);
            documentTypeName =  formater.ReadAttribute( schema, "documentTypeName", false);
            try
            {
                // If conversion fails, lastInfoTime keeps DateTime.MinValue; a failure for
                // serverHostedDocument below keeps false.
                lastInfoTime = (DateTime)Convertion.Convert(formater.ReadAttribute(schema, "lastInfoTime", false), typeof(DateTime));
            }catch
            {}
            try
            {
                serverHostedDocument = Convertion.ToBoolean(formater.ReadAttribute(schema, "serverHostedDocument", false));
            }
            catch
            {}
            userId =  formater.ReadAttribute( schema, "userId", false);
            UserGroupId = formater.ReadAttribute(schema, "userGroupId", false);
            warehouseId =  formater.ReadAttribute( schema, "warehouseId", false);
            try
            {
                // A read failure, or a node of another type, leaves the inherited fields null. The
                // next check then replaces it with an empty collection, so the Fields-based
                // getters always have one.
                fields = formater.ReadNode(this, schema, "Fields", false) as FieldValueCollection;
            }
            catch
            {}
            if (fields == null)
                fields = new FieldValueCollection();
            try
            {
                // On failure or absence, Document stays null.
                this.Document = formater.ReadNode(this, schema, "Document", false) as DocumentDescription;
            }
            catch{}
        }
        
        /// <summary>
        /// Writes the same attribute names the XML constructor reads. deviceName is written with
        /// its "user_" prefix, and AppInstanceId is neither written nor read.
        /// </summary>
        void IXmlSelfSerializable.WriteObjectData( XmlSerializationSchema schema, XmlSerializationFormatter formater)
        {
            // параметры свойства файла описания бизнес-объектов
            // должны совпадать с параметрами XMLElement, описывающего сам EntityInfo
            // если их отличить. Параметры XMLElement указаны в атрибутах XMLAttribute
            // над описанием класса.
            formater.WriteAttribute( schema,"batteryStatus", batteryStatus, false);
            formater.WriteAttribute( schema,"cellId", cellId, false);
            formater.WriteAttribute( schema,"deviceId", deviceId, false);
            formater.WriteAttribute( schema,"pincode", pincode, false);
            formater.WriteAttribute( schema,"deviceIP", deviceIP, false);
            formater.WriteAttribute( schema,"deviceName", deviceName, false);
            formater.WriteAttribute( schema,"documentId", documentId, false);
            formater.WriteAttribute( schema,"documentTypeName", documentTypeName, false);
            formater.WriteAttribute( schema,"lastInfoTime", lastInfoTime, false);
            formater.WriteAttribute(schema, "serverHostedDocument", serverHostedDocument, false);
            formater.WriteAttribute( schema,"userId", userId, false);
            formater.WriteAttribute(schema, "userGroupId", UserGroupId, false);
            formater.WriteAttribute( schema,"warehouseId", warehouseId, false);
            // Fields is written only when non-empty. Reading back creates an empty collection
            // either way, so an empty and an absent Fields restore the same.
            if(fields != null && fields.Count > 0)
                formater.WriteNode(schema, "Fields", fields, false);
            if (Document != null)
                formater.WriteNode(schema, "Document", Document, false);
        }
        #endregion
    }
}

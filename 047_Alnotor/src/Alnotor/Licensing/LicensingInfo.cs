/*
 * Holds one license, read either from explicit constructor values or lazily from the license XML
 * text, and answers questions about it: dates, limits, which application or configuration it
 * covers, and which devices it lists. Values taken from the XML are parsed on first access and
 * cached in fields, so some restriction flags depend on whether a getter has already run. Device
 * entries are parsed once into a keyed dictionary and an ordered list, and each entry is a
 * DeviceLicensingInfo that copies the license dates and holds its own attributes as string fields.
 */
namespace Alnotor.Licensing
{
    using Alnotor.DataCollection;
    using Alnotor.Infrastructure;
    using Alnotor.Reflect;
    using Alnotor.Warehouse;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Xml;

    /// <summary>
    /// Several getters cache into the backing fields below, so the same field can hold a
    /// constructor value or a value parsed from licenseData.
    /// </summary>
    public class LicensingInfo : BusinessObject
    {
        private string application;
        private int maxClients;
        /// <summary>
        /// Stays null after the first two constructors until EndDate parses it, while the end date
        /// passed to those constructors goes to globalEndDate instead.
        /// </summary>
        private DateTime? endDate;
        private DateTime? supportUntilDate;
        private string _strInvoice;
        private int? maxExchanges;
        private XmlDocument licDoc;
        private string licenseData;
        private Dictionary<string, DeviceLicensingInfo> devices;
        private List<DeviceLicensingInfo> devList;
        private string filePath = "";
        private string companyName = "";
        /// <summary>
        /// MaxValue marks "no end date supplied" and is the fallback EndDate uses when the XML date
        /// cannot be read.
        /// </summary>
        private DateTime globalEndDate = DateTime.MaxValue;
        /// <summary>
        /// -1 means no document limit, which DocumentsRestriction tests for.
        /// </summary>
        private int maxDocuments = -1;
        private string haspCode = "";

        /// <summary>
        /// A non-empty filePath is read for its last write time, so FileTime stays at its default
        /// when no path is given.
        /// </summary>
        public LicensingInfo(string application, string companyName, int maxClients, DateTime endDate, DateTime? supportUntilDate, int maxDocuments, string haspCode, string licenseData, string filePath, LicenseAppData appData = null)
        {
            this.application = application;
            this.companyName = companyName;
            this.maxClients = maxClients;
            this.globalEndDate = endDate;
            this.maxDocuments = maxDocuments;
            this.haspCode = haspCode;
            this.licenseData = licenseData;
            this.filePath = filePath;
            this.supportUntilDate = supportUntilDate;
            AppLicenceData = appData;

            if (!string.IsNullOrEmpty(filePath))
            {
                FileInfo fi = new FileInfo(filePath);
                FileTime = fi.LastWriteTime;
            }
        }

        public LicensingInfo(string application, string companyName, int maxClients, DateTime endDate, int maxDocuments, string haspCode, string licenseData, string filePath, LicenseAppData appData = null)
            : this(application, companyName, maxClients, endDate, null, maxDocuments, haspCode, licenseData, filePath, appData)
        {
        }

        /// <summary>
        /// Sets endDate directly and leaves licenseData empty, so the getters never go to the XML
        /// and GetDevice returns null.
        /// </summary>
        public LicensingInfo(string application, string companyName, int maxClients, DateTime? endDate, DateTime? supportUntilDate, LicenseAppData appData = null)
        {
            this.application = application;
            this.companyName = companyName;
            this.maxClients = maxClients;
            this.endDate = endDate;
            this.supportUntilDate = supportUntilDate;
            AppLicenceData = appData;
        }

        [ReflectionAliasAttribute("Ид")]
        public string Uid { get; set; }
        public string PresetId { get; set; }
        public bool BrokenFile { get; internal set; }

        public LicensingInfo()
        {

        }

		[ReflectionAliasAttribute("ДанныеЛицензииПриложения")]
        public LicenseAppData AppLicenceData { get; protected set; }

        public string FilePath { get { return filePath; } }

        public DateTime FileTime { get; private set; }

        [ReflectionAliasAttribute("Приложение")]
        public string Application
        {
            // Application data, when present, takes priority over the plain application string.
            get
            {
                if (AppLicenceData != null)
                    return AppLicenceData.NameValue;
                else
                    return application;
            }
        }

		[ReflectionAliasAttribute("НаименованиеКомпании")]
        public string CompanyName
        {
            // Falls back to the Company element of the license XML when no name was supplied.
            get
            {
                if (string.IsNullOrEmpty(companyName))
                    return GetLicenseDataValue("Company");

                return companyName;
            }
        }

        public int MaxClients { get { return maxClients; } }

		[ReflectionAliasAttribute("ДатаОкончанияЛицензии")]
        public DateTime? EndDate
        {
            // Returns a stored date at once; otherwise reads EndDate in dd.MM.yyyy form and caches
            // it, so "31.12.2030" becomes that date. If the XML is malformed or the text does not
            // parse, globalEndDate is used unless it is still MaxValue. A missing element leaves
            // the result null and does not use globalEndDate.
            get
            {
                if (endDate != null)
                    return endDate;

                try
                {
                    string endDateStr = GetLicenseDataValue("EndDate");
                    if (!string.IsNullOrEmpty(endDateStr))
                        endDate = DateTime.ParseExact(endDateStr, "dd.MM.yyyy", CultureInfo.InvariantCulture);
                }
                catch
                {
                    if (globalEndDate != DateTime.MaxValue)
                        endDate = globalEndDate;
                    else
                        endDate = null;
                }

                return endDate;
            }
        }

		[ReflectionAliasAttribute("Просрочена")]
        public bool Expired
        {
            get
            {
                // Reading EndDate first fills the cached endDate field that the comparison then
                // uses.
                if (EndDate != null && endDate < DateTime.Now)
                    return true;

                return false;
            }
        }

		[ReflectionAliasAttribute("ДатаОкончанияПоддержки")]
        public DateTime? SupportUntilDate
        {
            // A missing SupportUntil element returns null without caching, and a parse failure is
            // swallowed and leaves the result null.
            get
            {
                if (supportUntilDate != null)
                    return supportUntilDate;

                try
                {
                    var suString = GetLicenseDataValue("SupportUntil");
                    if (suString == null)
                        return null;

                    supportUntilDate = DateTime.ParseExact(suString, "dd.MM.yyyy", CultureInfo.InvariantCulture);
                }
                catch { }

                return supportUntilDate;
            }
        }

		[ReflectionAliasAttribute("Инвойс")]
        public string Invoice
        {
            // Only a non-empty value counts as cached, so an absent Invoice element is looked up
            // again on each call.
            get
            {
                if (!string.IsNullOrEmpty(_strInvoice))
                    return _strInvoice;

                try
                {
                    _strInvoice = GetLicenseDataValue("Invoice");
                }
                catch { }

                return _strInvoice;
            }
        }

        /// <summary>
        /// Uses the sortable "s" pattern (yyyy-MM-ddTHH:mm:ss) with the invariant culture, which
        /// ParseDate reads back exactly.
        /// </summary>
        public static string DateToString(DateTime date)
        {
            return date.ToString("s", CultureInfo.InvariantCulture);
        }

        public static DateTime ParseDate(string dateString)
        {
            return DateTime.ParseExact(dateString, "s", CultureInfo.InvariantCulture);
        }

		[ReflectionAliasAttribute("МаксЧислоДокументов")]
        public int MaxDocuments
        {
            get { return maxDocuments; }
        }

        public int? MaxExchanges
        {
            // A missing or non-numeric MaxExchanges element makes the parse throw, and the
            // exception is swallowed, so the result stays null and is retried on the next call.
            get
            {
                if (maxExchanges != null)
                    return maxExchanges;

                try
                {
                    maxExchanges = int.Parse(GetLicenseDataValue("MaxExchanges"));
                }
                catch { }

                return maxExchanges;
            }
        }

        public string HaspCode { get { return haspCode; } }

        public bool UseApplicationName { get { return application != null && application != string.Empty; } }
        public bool UseHasp { get { return this.haspCode != null && this.haspCode != string.Empty; } }
        /// <summary>
        /// True only for a positive limit below int.MaxValue, so a value of 0 or int.MaxValue means
        /// no restriction.
        /// </summary>
        public bool ExchangesRestriction { get { return this.MaxExchanges != null && maxExchanges > 0 && maxExchanges != int.MaxValue; } }
        public bool UseMaxExchanges { get { return this.ExchangesRestriction; } }
        /// <summary>
        /// Reads the field rather than EndDate, so it is false until EndDate has cached a value or
        /// the third constructor supplied one.
        /// </summary>
        public bool DateRestriction { get { return this.endDate != null && this.endDate != DateTime.MaxValue; } }
        public bool UseEndDate { get { return this.DateRestriction; } }
        public bool DocumentsRestriction { get { return this.maxDocuments != -1; } }

        [ComVisible(false)]
        public string LicenseData { get { return licenseData; } }

        /// <summary>
        /// Builds one line each for company, product, end date and support date, and adds a line
        /// break even when a date is absent. Any exception, including an invalid-license error from
        /// the XML, turns into a one-line error text instead of propagating.
        /// </summary>
        public override string ToString()
        {
            try
            {
                StringBuilder info = new StringBuilder();
                info.AppendFormat("Для компании: {0}", CompanyName);
                info.AppendLine();

                string appName = "";
                if (this.AppLicenceData == null)
                    appName = "неизвестно";
                else
                {
                    // Without an application id the stored name is used; with one, the name from
                    // the Apps registry is preferred and the stored name is used when the lookup
                    // fails.
                    if (string.IsNullOrEmpty(this.AppLicenceData.Id))
                        appName = this.AppLicenceData.NameValue;
                    else
                    {
                        App app = Apps.FindById(this.AppLicenceData.Id);
                        if (app == null)
                            appName = this.AppLicenceData.NameValue;
                        else
                            appName = app.Name;
                    }
                }
                info.AppendFormat("Для продукта: {0}", appName);
                info.AppendLine();

                if (EndDate != null)
                    info.AppendFormat("Действительна до: {0:dd.MM.yyyy}", EndDate.Value);

                info.AppendLine();

                if (SupportUntilDate != null)
                    info.AppendFormat("Техподдержка до: {0:dd.MM.yyyy}", SupportUntilDate.Value);

                info.AppendLine();

                foreach (DeviceLicensingInfo item in GetAllDevices())
                {
                    info.AppendLine(item.ToString());
                }

                return info.ToString();
            }
            catch (Exception e)
            {
                return "Ошибка: " + e.Message;
            }
        }

        /// <summary>
        /// Parses the XML once and keeps it in licDoc for later calls. The key becomes a
        /// descendant:: XPath step, so it must be a valid element name, and the text of the first
        /// match at any depth under the root is returned, or null when none exists.
        /// </summary>
        public string GetLicenseDataValue(string keyName)
        {
            if (string.IsNullOrEmpty(this.LicenseData))
                return null;

            if (licDoc == null)
            {
                licDoc = new XmlDocument();
                try
                {
                    licDoc.LoadXml(this.LicenseData);
                }
                catch (Exception e)
                {
                    // A parse failure becomes a LicensingException that keeps the original as its
                    // inner exception.
                    throw new LicensingException("Неверный файл лицензии.", e);
                }
            }

            XmlNode innerNode = licDoc.DocumentElement.SelectSingleNode("descendant::" + keyName);
            if (innerNode != null)
                return innerNode.InnerText;
            else
                return null;
        }

        public bool OldStyle
        {
            get
            {
                // A license without app data or without an app id is treated as the name-based
                // format.
                if (AppLicenceData == null || string.IsNullOrEmpty(AppLicenceData.Id))
                    return true;

                return false;
            }
        }

        /// <summary>
        /// The key is the device node name for the type followed by the id, the same form
        /// ParseDevices uses when it stores entries.
        /// </summary>
        public DeviceLicensingInfo GetDevice(string deviceId, global::Alnotor.Licensing.LicenseManager.DeviceType devType)
        {
            if (string.IsNullOrEmpty(licenseData))
                return null;

            if (devices == null)
                LoadDevicesList();

            if (devices == null)
                return null;

            string devKey = global::Alnotor.Licensing.LicenseManager.GetDevNodeName(devType) + deviceId;

            if (devices.ContainsKey(devKey))
                return devices[devKey];
            else
                return null;
        }

        /// <summary>
        /// Returns a new list holding the devices not marked banned, in load order.
        /// </summary>
        public List<DeviceLicensingInfo> GetSupportedDevices()
        {
            List<DeviceLicensingInfo> lst = new List<DeviceLicensingInfo>();

            if (devList == null)
                LoadDevicesList();

            foreach (DeviceLicensingInfo item in devList)
            {
                if (!item.Banned)
                    lst.Add(item);
            }

            return lst;
        }

        /// <summary>
        /// Returns the cached list itself, so changes made by a caller are visible to later calls.
        /// </summary>
        public List<DeviceLicensingInfo> GetAllDevices()
        {
            if (devList == null)
                LoadDevicesList();

            return devList;
        }

        /// <summary>
        /// Rebuilds both collections from scratch and fills them in the order terminals, printers,
        /// readers, which is the order GetAllDevices returns them.
        /// </summary>
        private void LoadDevicesList()
        {
            XmlDocument docLic = new XmlDocument();
            try
            {
                docLic.LoadXml(licenseData);
            }
            catch (Exception ex)
            {
                //Поломанный файл!
                Log.Write($"Часть LicenseData в файле лицензии {filePath} повреждена! Проверка этого файла невозможна! Обратитесь в службу поддержки (support@vendor.example)", ex);
            }


            devices = new Dictionary<string, DeviceLicensingInfo>();
            devList = new List<DeviceLicensingInfo>();

            ParseDevices(this, docLic, global::Alnotor.Licensing.LicenseManager.DeviceType.Terminal);
            ParseDevices(this, docLic, global::Alnotor.Licensing.LicenseManager.DeviceType.Printer);
            ParseDevices(this, docLic, global::Alnotor.Licensing.LicenseManager.DeviceType.Reader);
        }

        /// <summary>
        /// Only the first container element for the type is read, and its children are kept when
        /// their local name matches the single-device node name, compared case-insensitively.
        /// </summary>
        private void ParseDevices(LicensingInfo li, XmlDocument licDoc, global::Alnotor.Licensing.LicenseManager.DeviceType devType)
        {
            XmlNode deviceNodes = licDoc.DocumentElement.SelectSingleNode("descendant::" + global::Alnotor.Licensing.LicenseManager.GetDevNodesName(devType));
            if (deviceNodes != null)
            {
                foreach (XmlElement deviceElement in deviceNodes.ChildNodes)
                {
                    if (string.Compare(deviceElement.LocalName, global::Alnotor.Licensing.LicenseManager.GetDevNodeName(devType), true) == 0)
                    {
                        string deviceId = deviceElement.InnerText.Trim();
                        // An element with blank text is logged and skipped, so no device is
                        // created for it.
                        if (string.IsNullOrEmpty(deviceId))
                            Log.Write(string.Format("В файле лицензий '{0}' обнаружен {1} БЕЗ заданного кода устройства!", filePath,
                                global::Alnotor.Licensing.LicenseManager.GetDevName(devType, false)));
                        else
                        {
                            bool isBanned = false;
                            // The banned attribute counts only when its value is "true", compared
                            // case-insensitively.
                            if (deviceElement.HasAttribute("banned") && string.Compare(deviceElement.GetAttribute("banned"), "true", true) == 0)
                                isBanned = true;

                            DeviceLicensingInfo di = new DeviceLicensingInfo(li) { DeviceId = deviceId, DeviceType = devType, Banned = isBanned };
                            

                            // Each device copies the license dates at parse time, with MaxValue
                            // standing for "no limit".
                            di.EndDate = this.EndDate != null ? this.EndDate.Value : DateTime.MaxValue;
                            di.SupportUntilDate = this.SupportUntilDate != null ? this.SupportUntilDate.Value : DateTime.MaxValue;
                            di.AppLicenseData = this.AppLicenceData;

                            DeviceLicensingInfo di2 = di;
                            // Every other non-empty attribute is stored as a string field under
                            // its attribute name; banned is skipped because it is already held in
                            // Banned.
                            foreach (XmlAttribute attrib in deviceElement.Attributes)
                            {
                                if (string.Compare(attrib.Name, "banned", true) == 0)
                                    continue;

                                if (string.IsNullOrEmpty(attrib.Value))
                                    continue;

                                di2.SetField(attrib.Name, attrib.Value);
                            }

                            // A repeated id for the same type replaces the earlier dictionary
                            // entry, while the list keeps both entries.
                            devices[global::Alnotor.Licensing.LicenseManager.GetDevNodeName(devType) + deviceId] = di2;
                            devList.Add(di);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// An empty name is compatible with any license. Otherwise the name is split on '|', so "A
        /// | B" is checked as "A" and "B", and each part is compared with Application ignoring
        /// case.
        /// </summary>
        public bool IsCompatibleByName(string applicationName)
        {
            if (string.IsNullOrEmpty(applicationName))
                return true;

            string[] names = applicationName.Split('|');
            foreach (string name in names)
            {
                string nameClearned = name.Trim();
                // Licences for these two older products also count as licences for ZalvaVik.
                if (Application == "ZalvaVik 2008" || AppLicenceData.NameValue == "Утилита пакетного обмена с терминалами сбора данных")
                    if (nameClearned == "ZalvaVik")
                        return true;
                // Any single matching part makes the whole check succeed.
                if (string.Compare(Application, nameClearned, true) == 0)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// When the license carries an app id, an exact match succeeds and both apps must be found
        /// in Apps. Without an id, matching goes by name, and an unknown requested id is compared
        /// with the raw stored value instead.
        /// </summary>
        public bool IsCompatibleByAppId(string appId)
        {
            if (AppLicenceData == null)
                return false;

            App needApp = null;
            App haveApp = null;

            if (!string.IsNullOrEmpty(AppLicenceData.Id))
            {
                if (AppLicenceData.Id == appId)
                    return true;

                haveApp = Apps.FindById(AppLicenceData.Id);
                if (haveApp == null)
                    return false;

                needApp = Apps.FindById(appId);
                if (needApp == null)
                    return false;
            }
            else
            {
                needApp = Apps.FindById(appId);
                if (needApp == null)
                    return AppLicenceData.Value == appId;

                if (needApp.Name == AppLicenceData.NameValue)
                    return true;

                // The same fixed pair of older product names is accepted here, by reference, as
                // covering one specific registered app.
                if (AppLicenceData.NameValue == "ZalvaVik 2008" || AppLicenceData.NameValue == "Утилита пакетного обмена с терминалами сбора данных")
                    if ((object)needApp == (object)Apps.ZalvaVik)
                        return true;

                haveApp = Apps.FindByName(AppLicenceData.NameValue);
                if (haveApp == null)
                    return false;
            }

            // From here on the requested app must have a parent that is not itself, so a top-level
            // app is covered only by the exact matches above.
            if (string.IsNullOrEmpty(needApp.ParentId) || needApp.ParentId == needApp.Id)
                return false;

            // A child of the licensed app with a lower level is covered; for example, a licensed
            // app at level 3 covers its child at level 2.
            if (needApp.ParentId == haveApp.Id && needApp.Level < haveApp.Level)
                return true;

            // A sibling sharing the licensed app's parent is covered when its level is lower.
            if (!string.IsNullOrEmpty(haveApp.ParentId) && needApp.ParentId == haveApp.ParentId && needApp.Level < haveApp.Level)
                return true;

            return false;
        }

        /// <summary>
        /// Only the main configuration is checked, or the first one when none is marked main. The
        /// caller's value must equal the string form of the MD5 digest of that configuration's id.
        /// </summary>
        public bool IsCompatibleByConfigId(string cryptConfigId)
        {
            if (AppLicenceData == null) //Нет информации о лицензии - формат старой лицензии без указания конфигурации
                return false;

            if (AppLicenceData.Configurations.Count == 0) //В лицензии не указано ни одной поддерживаемой конфигурации
                return true;

            // Найти основную конфигурацию
            LicenseConfigurationData mainConfigLicenseData = null;
            foreach (LicenseConfigurationData configLicenseData in AppLicenceData.Configurations)
            {
                if (configLicenseData.Main)
                {
                    mainConfigLicenseData = configLicenseData;
                    break;
                }
            }

            if (mainConfigLicenseData == null) //У лицензии нет основной конфигурации - используем первую
                mainConfigLicenseData = AppLicenceData.Configurations[0];

            if (cryptConfigId == MD5.Digest(mainConfigLicenseData.Id).ToString()) //Основная конфигурация найдена в лицензии
                return true;

            //Основная конфигурация лицензии отсутствует в списке доступных
            return false;
        }

        /// <summary>
        /// Delegates to the app data with a final argument of false, and a license without app data
        /// supports no document types.
        /// </summary>
        public bool IsSupportedDocumentType(string docTypeId, string configId)
        {
            if (AppLicenceData == null) //Нет информации о лицензии - формат старой лицензии без указания конфигурации
                return false;

            return AppLicenceData.IsSupportedDocumentType(docTypeId, configId, false);
        }
    }

    /// <summary>
    /// One device entry, with an id, type, banned flag and dates copied from its license, plus a
    /// bag of extra attributes read from the license XML.
    /// </summary>
    public class DeviceLicensingInfo
    {
        private LicensingInfo parentLicense;
        /// <summary>
        /// Filled by SetField with string values, which the typed getters convert on read.
        /// </summary>
        private Dictionary<string, object> fields = new Dictionary<string, object>();

        public DeviceLicensingInfo()
        {
        }

        public DeviceLicensingInfo(LicensingInfo li)
        {
            this.parentLicense = li;
        }

        public DeviceLicensingInfo(string deviceId, bool banned, global::Alnotor.Licensing.LicenseManager.DeviceType devType)
        {
            this.DeviceId = deviceId;
            this.Banned = banned;
            this.DeviceType = devType;
        }

        public global::Alnotor.Licensing.LicenseManager.DeviceType DeviceType { get; set; }

        public string DeviceId { get; set; }

        public bool Banned { get; set; }

        public DateTime EndDate { get; set; }

        public DateTime SupportUntilDate { get; set; }

        public LicenseAppData AppLicenseData { get; set; }

        [ComVisible(false)]
        public LicensingInfo ParentLicense { get { return parentLicense; } }

        /// <summary>
        /// An absent field returns the given default; a present one is converted with
        /// Convertion.ToBoolean.
        /// </summary>
        public bool GetBoolField(string fieldName, bool deflt)
        {
            object field = GetField(fieldName);
            if (field == null)
                return deflt;
            else
                return Convertion.ToBoolean(field);
        }

        public string GetStringField(string fieldName)
        {
            return Convertion.ToString(GetField(fieldName));
        }

        /// <summary>
        /// Returns null for an unknown name instead of throwing, which the typed getters use as
        /// their "absent" signal.
        /// </summary>
        internal object GetField(string fieldName)
        {
            if (!fields.ContainsKey(fieldName))
                return null;

            return fields[fieldName];
        }

        /// <summary>
        /// A repeated name overwrites the previous value.
        /// </summary>
        internal void SetField(string p, string p_2)
        {
            this.fields[p] = p_2;
        }

        /// <summary>
        /// An absent field reads as false.
        /// </summary>
        public bool GetBoolField(string fieldName)
        {
            return GetBoolField(fieldName, false);
        }

        /// <summary>
        /// Exposes the live dictionary, so changes made through it affect what the getters return.
        /// </summary>
        internal Dictionary<string, object> Fields { get { return fields; } }

        public override string ToString()
        {
            // Formats the readable device-type name followed by the quoted id.
            return string.Format("{0}: '{1}'", global::Alnotor.Licensing.LicenseManager.GetDevName(this.DeviceType, true), this.DeviceId);
        }
    }
}

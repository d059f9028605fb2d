/*
 * Represents one loaded licence and answers questions about it: who it is for, which application,
 * end and support dates, limits, and which devices it covers. Most values come either from
 * constructor arguments or lazily from the licence XML in licenseData, through
 * GetLicenseDataValue, which parses that XML once and caches the document. The date, invoice and
 * exchange getters then keep their parsed results in nullable fields. Device entries are parsed on
 * first use by LoadDevicesList into a keyed dictionary and an ordered list, which GetDevice,
 * GetSupportedDevices and GetAllDevices share. The IsCompatibleBy methods match the licence
 * against an application name, an application id or a configuration id.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;
using Alnotor;
using Alnotor.DataCollection;
using Alnotor.Infrastructure;
using Alnotor.Reflect;
using Alnotor.Warehouse;

namespace Alnotor
{
    namespace Licensing
    {
        [ComVisible(true)]
        [Guid("E656A89C-03F5-4293-B0B2-FE9B5562C325")]
        [ProgId("Alnotor.Licensing.LicensingInfo")]
        [ClassInterface(ClassInterfaceType.AutoDual)]
        public class LicensingInfo : BusinessObject
        {
            private string application;
            /// <summary>
            /// Nullable caches for values read from the licence data. Null means not yet read or
            /// not present, so the getters try again on later reads.
            /// </summary>
            private DateTime? endDate;
            private DateTime? date;
            private DateTime? supportUntilDate;
            /// <summary>
            /// Cached invoice text. Only a non-empty value counts as cached.
            /// </summary>
            private string _strInvoice;
            private int? maxExchanges;

            private string filePath = "";
            private string companyName = "";
            private Int32 maxClients = 0;
            /// <summary>
            /// Used only as a fallback for EndDate when the licence date text fails to parse.
            /// MaxValue means there is no fallback.
            /// </summary>
            private DateTime globalEndDate = DateTime.MaxValue;
            /// <summary>
            /// -1 means no document limit, see DocumentsRestriction.
            /// </summary>
            private Int32 maxDocuments = -1;
            private string haspCode = "";
            /// <summary>
            /// Parsed licence XML cached by GetLicenseDataValue. LoadDevicesList parses its own
            /// separate copy.
            /// </summary>
            private XmlDocument licDoc = null;
            /// <summary>
            /// Device lookup keyed by the device node name plus the cleaned device id.
            /// LoadDevicesList fills it together with devList; it is null until then.
            /// </summary>
            private Dictionary<string, DeviceLicensingInfo> devices = null;
            /// <summary>
            /// All parsed devices in file order, including banned entries and duplicate ids.
            /// </summary>
            private List<DeviceLicensingInfo> devList = null;
            /// <summary>
            /// Lock taken by LoadDevicesList.
            /// </summary>
            private object syncLoadingObject = new object();

            /// <summary>
            /// Used when reading a licence file. The end date goes to globalEndDate, not endDate,
            /// so EndDate still prefers the date inside licenseData. When filePath is given,
            /// FileTime takes that file's last write time.
            /// </summary>
            public LicensingInfo(
                string application,
                string companyName,
                Int32 maxClients,
                DateTime endDate,
                DateTime? supportUntilDate,
                Int32 maxDocuments,
                string haspCode,
                string licenseData,
                string filePath,
                LicenseAppData appData = null)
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

                if (!String.IsNullOrEmpty(filePath))
                {
                    FileInfo info = new FileInfo(filePath);
                    this.FileTime = info.LastWriteTime;
                }
            }
            /// <summary>
            /// Same as the main constructor, with no support end date passed.
            /// </summary>
            public LicensingInfo(
                string application,
                string companyName,
                Int32 maxClients,
                DateTime endDate, 
                Int32 maxDocuments, 
                string haspCode, 
                string licenseData, 
                string filePath,
                LicenseAppData appData = null) 
                : this(application, companyName, maxClients, endDate, null, maxDocuments, haspCode, licenseData, filePath, appData)
            { }


            /// <summary>
            /// Builds a licence without XML data. endDate is set directly, so EndDate returns it
            /// without parsing. Values read from licence data come back null because licenseData
            /// stays null.
            /// </summary>
            public LicensingInfo(
                string application,
                string companyName,
                Int32 maxClients,
                DateTime? endDate,
                DateTime? supportUntilDate,
                LicenseAppData appData = null)
            {
                this.application = application;
                this.companyName = companyName;
                this.maxClients = maxClients;
                this.endDate = endDate;
                this.supportUntilDate = supportUntilDate;
                AppLicenceData = appData;
            }


            [ReflectionAlias("Ид")]
            public string Uid { get; set; }

            //
            // Summary:
            //     Подразумевается идентификатор пресета.
            //
            public string PresetId { get; set; }

            public string Name {
                get;
                internal set;
            }

            public bool BrokenFile {
                get;
                internal set;
            }

            public LicensingInfo()
            {

            }


            [ReflectionAlias("ДанныеЛицензииПриложения")]
            public LicenseAppData AppLicenceData { get; protected set; }


            public string FilePath
            {
                get
                {
                    return filePath;
                }
            }


            public DateTime FileTime { get; private set; } 


            [ReflectionAlias("Приложение")]
            public string Application
            {
                // The application data's name wins over the application argument whenever
                // application data is present.
                get
                {
                    if (AppLicenceData != null)
                        return AppLicenceData.NameValue;
                    else
                        return application;
                }
            }


            [ReflectionAlias("НаименованиеКомпании")]
            public string CompanyName
            {
                get
                {
                    // An empty constructor value falls back to the Company element of the licence
                    // XML. That read can throw LicensingException if the XML is invalid.
                    if (String.IsNullOrEmpty(companyName))
                        return GetLicenseDataValue("Company");
                    else
                        return companyName;
                }
            }


            public Int32 MaxClients
            {
                get
                {
                    return maxClients;
                }
            }


            [ReflectionAlias("ДатаОкончанияЛицензии")]
            public DateTime? EndDate
            {
                get
                {
                    // A set endDate is returned as is. Otherwise the EndDate element is parsed as
                    // day.month.four-digit year with the invariant culture, giving a time of
                    // midnight. Any failure, including invalid licence XML, falls back to
                    // globalEndDate, or to null when globalEndDate is MaxValue. A missing element
                    // leaves endDate null and globalEndDate unused, and a null result is read
                    // again next time.
                    if (this.endDate.HasValue)
                        return this.endDate;
                    try
                    {
                        string endDateString = GetLicenseDataValue("EndDate");
                        if (!String.IsNullOrEmpty(endDateString))
                        {
                            this.endDate = DateTime.ParseExact(endDateString, "dd.MM.yyyy", CultureInfo.InvariantCulture);
                        }
                    }
                    catch
                    {
                        if (globalEndDate != DateTime.MaxValue)
                            this.endDate = globalEndDate;
                        else
                            this.endDate = null;
                    }

                    return this.endDate;
                }
            }


            [ReflectionAlias("ДатаСозданияЛицензии")]
            public DateTime? Date
            {
                get
                {
                    if (this.date.HasValue)
                        return this.date;
                    try
                    {
                        string dateString = GetLicenseDataValue("Date");
                        if (!String.IsNullOrEmpty(dateString))
                        {
                            // The format is day.month.year, an underscore, then hours-minutes.
                            // Parse failures are swallowed and leave Date null.
                            this.date = DateTime.ParseExact(dateString, "dd.MM.yyyy_HH-mm", CultureInfo.InvariantCulture);
                        }
                    }
                    catch
                    {
                    }
                    return this.date;
                }
            }


            [ReflectionAlias("Просрочена")]
            public bool Expired
            {
                get
                {
                    // Compared with local now. A parsed end date sits at midnight, so the licence
                    // counts as expired from the start of its end day. No end date means never
                    // expired.
                    if (EndDate != null && EndDate < DateTime.Now)
                        return true;
                    else
                        return false;
                }
            }


            [ReflectionAlias("ДатаОкончанияПоддержки")]
            public DateTime? SupportUntilDate
            {
                get
                {
                    // A missing element returns null at once. An element that fails to parse,
                    // including an empty one, is swallowed and also yields null, and is retried on
                    // the next read.
                    if (this.supportUntilDate.HasValue)
                        return this.supportUntilDate;

                    try
                    {
                        string supportUntilDateString = GetLicenseDataValue("SupportUntil");
                        if (supportUntilDateString == null)
                            return null;

                        this.supportUntilDate = DateTime.ParseExact(
                            supportUntilDateString,
                            "dd.MM.yyyy",
                            CultureInfo.InvariantCulture);
                    }
                    catch
                    {
                    }
                    return this.supportUntilDate;
                }
            }


            [ReflectionAlias("Инвойс")]
            public string Invoice
            {
                get
                {
                    // Empty or null results are not cached, so in those cases the XML is queried
                    // on every read.
                    if (!String.IsNullOrEmpty(_strInvoice))
                        return _strInvoice;

                    try
                    {
                        _strInvoice = GetLicenseDataValue("Invoice");
                    }
                    catch
                    {
                    }
                    return _strInvoice;
                }
            }


            public static string DateToString(DateTime date)
            {
                // "s" is the sortable pattern yyyy-MM-ddTHH:mm:ss with no time zone. ParseDate
                // reads back exactly that pattern and throws FormatException on anything else.
                return date.ToString("s", CultureInfo.InvariantCulture);

            }

            public static DateTime ParseDate(string dateString)
            {
                return DateTime.ParseExact(dateString, "s", CultureInfo.InvariantCulture);
            }

            [ReflectionAlias("МаксЧислоДокументов")]
            public Int32 MaxDocuments
            {
                get
                {
                    return maxDocuments;
                }
            }


            public int? MaxExchanges
            {
                get
                {
                    // A value that int.Parse rejects is swallowed and leaves the result null, so
                    // it is tried again on the next read.
                    if (maxExchanges.HasValue)
                        return maxExchanges;
                    try
                    {
                        string tmp = GetLicenseDataValue("MaxExchanges");
                        if (tmp != null)
                            maxExchanges = int.Parse(tmp);
                    }
                    catch
                    {
                    }
                    return maxExchanges;
                }
            }

            public string HaspCode
            {
                get
                {
                    return haspCode;
                }
            }


            public bool UseApplicationName
            {
                get
                {
                    // True whenever an application argument was given, regardless of
                    // AppLicenceData.
                    return !ReferenceEquals(this.application, null) && this.application != "";
                }
            }


            public bool UseHasp
            {
                get
                {
                    // True for any non-empty haspCode.
                    return !ReferenceEquals(this.haspCode, null) && this.haspCode != "";
                }
            }


            public bool ExchangesRestriction
            {
                get
                {
                    // The MaxExchanges call must come first, because it fills maxExchanges from
                    // the XML before the field is read. Zero, negative values and int.MaxValue all
                    // count as no restriction.
                    return MaxExchanges != null && maxExchanges.Value > 0 && maxExchanges.Value != int.MaxValue;
                }
            }


            public bool UseMaxExchanges
            {
                get
                {
                    return ExchangesRestriction;
                }
            }


            public bool DateRestriction
            {
                get
                {
                    // Reads the endDate field, not EndDate. It is true only when the date was
                    // passed to the third constructor, or when EndDate has already been read and
                    // found a date.
                    return this.endDate != null && this.endDate != DateTime.MaxValue;
                }
            }


            public bool UseEndDate
            {
                get
                {
                    return DateRestriction;
                }
            }


            public bool DocumentsRestriction
            {
                get
                {
                    // Any value other than -1, including 0, counts as a restriction.
                    return this.maxDocuments != -1;
                }
            }


            [ComVisible(false)]
            public string LicenseData
            {
                get
                {
                    return licenseData;
                }
            }

            private string licenseData;
          


            public override string ToString()
            {
                // Each optional line is followed by AppendLine even when it is skipped, so a
                // missing date leaves a blank line. For the product name, the registered App's
                // name found by id comes first, then the licence's own name. Any exception, such
                // as invalid licence XML, becomes a translated error text instead of propagating.
                try
                {
                    StringBuilder buf = new StringBuilder();
                    
                    buf.AppendFormat(MultiLang.TR.Translate("AZ6ypQ-319", "For the company {0}"), CompanyName);
                    buf.AppendLine();
                    string appName = "";
                    if (this.AppLicenceData == null)
                        appName = MultiLang.TR.Translate("AZ6ypA-318", "is unknown");
                    else {
                        if (String.IsNullOrEmpty(AppLicenceData.Id))
                            appName = AppLicenceData.NameValue;
                        else {
                            App appObj = Apps.FindById(AppLicenceData.Id);
                            if (appObj == null)
                                appName = AppLicenceData.NameValue;
                            else
                                appName = appObj.Name;
                        }
                    }

                    buf.AppendFormat(MultiLang.TR.Translate("AZ6yoQ-317", "For the product: {0}"), appName);
                    buf.AppendLine();
                    if (this.EndDate != null)
                        buf.AppendFormat(MultiLang.TR.Translate("AZ6ynw-316", "Valid until: {0:dd.MM.yyyy}"), this.EndDate.Value);
                    buf.AppendLine();
                    if (this.SupportUntilDate != null)
                        buf.AppendFormat(MultiLang.TR.Translate("AZ6ynQ-315", "Technical support up to: {0:dd.MM.yyyy}"), this.SupportUntilDate.Value);
                    buf.AppendLine();
                    // May trigger the first parse of the device list.
                    IList devList = GetAllDevices();
                    foreach (DeviceLicensingInfo dev in devList)
                    {
                        buf.AppendLine(dev.ToString());
                    }
                    return buf.ToString();
                }
                catch (Exception ex)
                {
                    return MultiLang.TR.Translate("AZ6ymQ-314", "Mistake") + ": " + ex.Message;
                }
            }

            /// <summary>
            /// A licence option (the MelleVia library asks for "library"), joined from 106's copy of this class: the
            /// licence data value of that name, in lower case as 106 keyed its options, or "" when there is none.
            /// </summary>
            public string GetOption(string name)
            {
                return GetLicenseDataValue(name.ToLower()) ?? "";
            }

            public string GetLicenseDataValue(string keyName)
            {
                // Empty licence data yields null without touching the XML.
                if (String.IsNullOrEmpty(LicenseData))
                    return null;

                // The XML is parsed once and kept in licDoc for later calls.
                if (licDoc == null)
                {
                    licDoc = new XmlDocument();
                    try {
                        licDoc.LoadXml(LicenseData);
                    } catch (Exception ex) {    // Don't let invalid license file crush program
                        throw new LicensingException(MultiLang.TR.Translate("AZ6ykA-313", "Invalid license file."), ex);
                    }
                }
                // Takes the first element with that name anywhere below the root, matched
                // case-sensitively, so keyName must be a valid XPath name. InnerText also joins
                // the text of any nested elements.
                XmlNode node = licDoc.DocumentElement.SelectSingleNode("descendant::" + keyName);
                // дата создания может отсутствовать в старых версиях файлов. 
                // ошибки часовых поясов, старого формата даты, можно в будущем корректировать тем, что она отсутствует - и будет равна дате модификации файла
                if (node != null)
                    return node.InnerText;
                else
                    return null;
            }

            public bool OldStyle
            {
                get
                {
                    // A licence without application data, or without an application id, counts as
                    // old style.
                    if (AppLicenceData == null || String.IsNullOrEmpty(this.AppLicenceData.Id))
                        return true;
                    else
                        return false;
                }
            }

            public DeviceLicensingInfo GetDevice(string deviceId, LicenseManager.DeviceType devType)
            {
                // Nothing is loaded when there is no licence data.
                if (string.IsNullOrEmpty(licenseData))
                    return null;

                if (devices == null)
                    LoadDevicesList();
                if (devices == null)
                    return null;

                // Normalized with the same helper that CleanDeviceId uses, so the key matches the
                // one ParseDevices built.
                deviceId = DeviceIdHelper.CleanAndNormalizeDeviceId(deviceId);

                string devKeyName = LicenseManager.GetDevNodeName(devType) + deviceId;
                if (devices.ContainsKey(devKeyName))
                    return devices[devKeyName];
                return null;
            }

            /// <summary>
            /// Returns a new list on each call, without null or banned entries. If enumeration
            /// fails, the error is logged and whatever was collected so far is returned.
            /// </summary>
            public List<DeviceLicensingInfo> GetSupportedDevices()
            {
                List<DeviceLicensingInfo> align = new List<DeviceLicensingInfo>();
                if (devList == null)
                    LoadDevicesList();
                if (devList != null)
                {
                    try
                    {
                        foreach (DeviceLicensingInfo devInfo in devList)
                        {
                            if (devInfo == null)
                                continue;
                            if (devInfo.Banned)
                                continue;

                            align.Add(devInfo);
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Write("GetSupportedDevices Enumerator", ex, Log.LogType.Error);
                    }
                }
                return align;
            }

            /// <summary>
            /// Unlike GetSupportedDevices, returns the shared cached list itself, banned entries
            /// included, so callers can change the cache.
            /// </summary>
            public List<DeviceLicensingInfo> GetAllDevices()
            {
                if (devList == null)
                    LoadDevicesList();
                return this.devList;
            }

            private void LoadDevicesList()
            {
                // The lock keeps two loads from interleaving. Each load replaces both collections
                // with new ones.
                lock (syncLoadingObject)
                {
                    XmlDocument licDoc = new XmlDocument();
                    // A parse failure is only logged. Parsing then runs on the empty document,
                    // where ParseDevices finds no root and logs the error, leaving both
                    // collections empty.
                    try
                    {
                        licDoc.LoadXml(licenseData);
                    }
                    catch (Exception ex)
                    {
                        Log.Write(
                            String.Format(MultiLang.TR.Translate("AZ6yiw-312", "The LicenseData part of the {0} license file is corrupted! This file cannot be verified! Contact customer support (support@vendor.example)"),
                            filePath),
                            ex);
                    }

                    this.devices = new Dictionary<string, DeviceLicensingInfo>();
                    this.devList = new List<DeviceLicensingInfo>();
                    // Terminals, printers and readers are parsed in that order, which also sets
                    // the order of devList.
                    ParseDevices(this, licDoc, LicenseManager.DeviceType.Terminal);
                    ParseDevices(this, licDoc, LicenseManager.DeviceType.Printer);
                    ParseDevices(this, licDoc, LicenseManager.DeviceType.Reader);
                }
            }


            private void ParseDevices(LicensingInfo li, XmlDocument licDoc, LicenseManager.DeviceType devType)
            {
                try
                {
                    // Finds the first container element named for the device type anywhere in the
                    // document. It then takes the children whose local name matches the per-device
                    // node name, ignoring case.
                    XmlNode xRoot = licDoc.DocumentElement.SelectSingleNode("descendant::" + LicenseManager.GetDevNodesName(devType));
                    if (xRoot != null)
                    {
                        foreach (XmlElement node in xRoot.ChildNodes)
                        {
                            if (String.Compare(node.LocalName, LicenseManager.GetDevNodeName(devType), true) == 0)
                            {
                                // The element's trimmed text is the device id. An empty id is
                                // logged and the element is skipped.
                                string devID = node.InnerText.Trim();
                                if (string.IsNullOrEmpty(devID))
                                {
                                    Log.Write(String.Format(
                                        MultiLang.TR.Translate("AZ6yhw-311", " {1} was detected in the '{0}' license file WITHOUT the specified device code!"),
                                        this.filePath, LicenseManager.GetDevName(devType, false)));
                                }
                                else
                                {
                                    bool isBanned = false;
                                    // Only a banned attribute equal to "true", ignoring case, bans
                                    // the device.
                                    if (node.HasAttribute("banned") && String.Compare(node.GetAttribute("banned"), "true", true) == 0)
                                        isBanned = true;

                                    string acode = string.Empty;
                                    if (node.HasAttribute("acode"))
                                    {
                                        acode = node.GetAttribute("acode");
                                    }

                                    DeviceLicensingInfo devInfo = new DeviceLicensingInfo(li)
                                    {
                                        DeviceId = devID,
                                        DeviceType = devType,
                                        Banned = isBanned,
                                        ACode = acode
                                    };
                                    // Each device inherits the licence's end and support dates, or
                                    // MaxValue when the licence has none, and the licence's
                                    // application data.
                                    devInfo.EndDate = EndDate ?? DateTime.MaxValue;
                                    devInfo.SupportUntilDate = SupportUntilDate ?? DateTime.MaxValue;
                                    devInfo.AppLicenseData = AppLicenceData;

                                    DeviceLicensingInfo devInfo2 = devInfo;

                                    // parse attributes
                                    foreach (XmlAttribute attrib in node.Attributes)
                                    {
                                        // Every non-empty attribute except banned becomes a field,
                                        // so acode is stored both as ACode and as a field.
                                        if (string.Compare(attrib.Name, "banned", true) == 0)
                                            continue;
                                        else if (String.IsNullOrEmpty(attrib.Value))
                                            continue;
                                        else
                                            devInfo2.SetField(attrib.Name, attrib.Value);
                                    }
                                    // cut
                                    string cleanDevId = devInfo2.CleanDeviceId;

                                    // remember
                                    string devKeyName = LicenseManager.GetDevNodeName(devType) + cleanDevId;
                                    // A second entry with the same type and cleaned id replaces
                                    // the first in the dictionary, while devList keeps both.
                                    devices[devKeyName] = devInfo2;

                                    devList.Add(devInfo2);
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A failure ends parsing for this device type only. Devices already added
                    // stay.
                    Log.Write("ParseDevices", ex, Log.LogType.Error);
                }
            }

            /// <summary>
            /// A null or empty name accepts any licence. Otherwise the name is split on '|' and
            /// each trimmed part is compared with Application, ignoring case. For example, "A | B"
            /// matches a licence whose Application is "b".
            /// </summary>
            public bool IsCompatibleByName(string applicationName)
            {
                if (string.IsNullOrEmpty(applicationName))
                    return true;

                var names = applicationName.Split('|');
                foreach (string name in names)
                {
                    string appName = name.Trim();
                    // Licences with the legacy names are accepted for "ZalvaVik", matched
                    // here with exact case.
                    if ((Application == "ZalvaVik 2008" || 
                         (AppLicenceData != null && AppLicenceData.NameValue == "Утилита пакетного обмена с терминалами сбора данных"))
                        && appName == "ZalvaVik")
                        // лицензии версии 2008, у которых было имя "Утилита пакетного обмена с терминалами сбора данных"
                        // можно мигрировать (для версии 2010)
                        return true;
                    else if (String.Compare(Application, appName, true) != 0)
                        continue;
                    else
                        return true;
                }
                // No part matched.
                return false;
            }


            /// <summary>
            /// Without application data the licence never matches. An exact id match wins at once.
            /// Otherwise both sides are resolved to App objects: by id when the licence has one, by
            /// name when it does not. Any side that cannot be resolved ends in false. The exception
            /// is an unknown appId with an id-less licence, where appId is compared with the raw
            /// licence value.
            /// </summary>
            public bool IsCompatibleByAppId(string appId)
            {
                if (AppLicenceData == null)
                {
                    return false; // Лицензия устаревшего стиля
                }
                App licApp = null;
                App checkedApp = null;

                if (!string.IsNullOrEmpty(AppLicenceData.Id))
                {
                    // Не разбирая корректны ли сами id, просто сравним их
                    if (AppLicenceData.Id == appId)
                    {
                        return true;
                    }

                    licApp = Apps.FindById(AppLicenceData.Id);
                    if (licApp == null)
                    {
                        return false;
                    }

                    checkedApp = Apps.FindById(appId);
                    if (checkedApp == null)
                    {
                        return false;
                    }
                }
                else
                {
                    checkedApp = Apps.FindById(appId);
                    if (checkedApp == null)
                    {
                        return AppLicenceData.Value == appId;
                    }

                    if (checkedApp.Name == AppLicenceData.NameValue)
                    {
                        return true;
                    }

                    // Legacy licence names also cover ZalvaVik.
                    if ((AppLicenceData.NameValue == "ZalvaVik 2008" ||
                        AppLicenceData.NameValue == "Утилита пакетного обмена с терминалами сбора данных") &&
                        checkedApp == Apps.ZalvaVik)
                        return true;

                    licApp = Apps.FindByName(AppLicenceData.NameValue);
                    if (licApp == null)
                    {
                        return false;
                    }
                }

                // Теперь у нас есть на руках объекты licApp и checkedApp, между которыми и выполняется дальнейшее 
                // сравнение

                // Если у конфигурации нет родителя, то она ни в ком "не входит"
                if (string.IsNullOrEmpty(checkedApp.ParentId) || (checkedApp.ParentId == checkedApp.Id))
                {
                    // This exit comes before the ContainsDerived check, so an application without
                    // a parent is never accepted through the hierarchy.
                    return false;
                }

                // Если непосредственный родитель совпадает с AppLicenceData - то она "входит" в проверяемую конфигурацию
                if (checkedApp.ParentId == licApp.Id && checkedApp.Level < licApp.Level)
                {
                    // Besides the parent link, the checked application must have a lower Level
                    // than the licensed one.
                    return true;
                }

                // Если лицензия не на конфигурацию, а на решение, и входит в состав этого решения
                // К примеру мобильсмартс и утилита пакетного обмена
                if (!string.IsNullOrEmpty(licApp.ParentId))
                {
                    // Here licApp is itself a child; the checked application must share its parent
                    // and have a lower Level.
                    if (checkedApp.ParentId == licApp.ParentId && checkedApp.Level < licApp.Level)
                    {
                        return true;
                    }
                }

                // As a last step, licApp's own list of derived applications decides.
                if (licApp.ContainsDerived(checkedApp.Id))
                {
                    return true;
                }

                return false;
            }


            /// <summary>
            /// The argument is compared, ordinally and case-sensitively, with the string form of
            /// MD5.Digest of each licensed configuration id, so callers pass that digest string
            /// rather than the raw id. An empty configuration list licenses every configuration,
            /// and missing application data licenses none.
            /// </summary>
            public bool IsCompatibleByConfigId(string cryptConfigId)
            {
                if (AppLicenceData == null)
                {
                    return false; // Лицензия устаревшего стиля
                }

                if (AppLicenceData.Configurations.Count == 0)
                    return true; // на все конфигурации

                foreach (LicenseConfigurationData confData in AppLicenceData.Configurations)
                {                                         
                    if (cryptConfigId == MD5.Digest(confData.Id).ToString())
                        return true;
                }
                return false;
            }


            public bool IsSupportedDocumentType(string docTypeId, string configId)
            {
                if (AppLicenceData == null)
                {
                    return false; // unsupported license
                }
                // Passes false as the third argument and leaves the decision to the application
                // data.
                return AppLicenceData.IsSupportedDocumentType(docTypeId, configId, false);
            }
        }
    }
}

/*
 * Exposes a set of named operations to an outside caller through InvokeMethod, which runs every
 * call under one lock. It first reads the license state that CheckLicenseLimitations stored for
 * the current session device, then dispatches through a name-to-handler table that is filled on
 * first use, and finally packs the outcome into an InvokeResult whose "Error" entry carries any
 * failure text. All settings properties forward to a swappable core object; switching Emulator
 * replaces that core and copies the settings across. Each handler turns the core's return value (a
 * document id, a row collection, a count or a status reply) into Result plus named result entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using System.Xml.Serialization;
using System.ServiceModel;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;

using System.Threading;
using System.ComponentModel;
using System.Collections;

using Alnotor.Warehouse;
using Alnotor.ZalvaVik;
using Alnotor.Disconnected;
using Alnotor.Common;
using Alnotor.Config;
using Alnotor.Marcyronia;
using Alnotor.Marcyronia.ISMP.Cryptography;
using Alnotor.Marcyronia.ISMP.IsmpServices;
using Alnotor.Marcyronia.ISMP.ISMPModel;
using Alnotor.Marcyronia.SUZ;
using Alnotor.Licensing;

namespace Alnotor.Connectivity.Marcyronia
{
    /// <summary>
    /// Keeps no copy of any setting itself; every configuration property reads and writes the
    /// current _core, so values survive an Emulator switch only through the core's CopySettingsTo.
    /// </summary>
    public class MarcyroniaConnector : IConnector
    {
        #region Переменные, инициализация, свойства

        /// <summary>
        /// Методы коннектора для вызова из вне
        /// </summary>
        const string METHOD_RELEASE_TEMP_LINE = "УдалитьВременнуюСтроку";
        /// <summary>
        /// These strings are the keys of _invokeList and must match the methodName passed to
        /// InvokeMethod exactly; a name that matches none of them leaves the default "Неизвестный
        /// метод" error in the result.
        /// </summary>
        const string METHOD_RELEASE_TEMP_LINS = "УдалитьВременныеСтроки";
        const string METHOD_CLEAN_CIS_LIST_TAILS = "УдалитьКриптохвост";
        const string METHOD_CLEAN_CIS_LIST_TAILS_BY_DATE = "УдалитьКриптохвостыПоДате";
        const string METHOD_GET_CIS_LIST = "ПолучитьМарки";
        const string METHOD_GET_SETTINGS = "ПолучитьНастройки";
        const string METHOD_GET_REMAINS_DOC_LIST = "ПолучитьДокументыОписанияОстатков";
        const string METHOD_CHECK_CONNECTION_ISMP = "ПроверитьСвязьИСМП";
        const string METHOD_CHECK_CONNECTION_SUZ = "ПроверитьСвязьСУЗ";
        const string METHOD_AGGREGATION = "Агрегировать";
        const string METHOD_REMAINS_INFO_SEND = "СоздатьДокументОписанияОстатков";
        const string METHOD_GET_DOC_STATUS = "ПолучитьСтатусДокумента";
        const string METHOD_DISAGGREGATION = "Разагрегировать";
        const string METHOD_REAGGREGATION = "Переагрегировать";
        const string METHOD_REQUEST_CIS = "ЗаказатьМарки";
        const string METHOD_CIRCULATION_IN = "ВвестиВОборот";
        const string METHOD_REMAINS_CIRCULATION_IN = "ВвестиВОборотОстатки";
        const string METHOD_CIRCULATION_IN_IMPORT = "ВвестиВОборотИмпорт";
        const string METHOD_CIRCULATION_IN_IMPORT_FTS = "ВвестиВОборотИмпортФТС";
        const string METHOD_CHECKSIGN = "ПроверитьПодпись";
        const string METHOD_GET_CONNECTION_ID = "ПолучитьConnectionId";

        // Названия аргументов, как поля должны переменовываться при сериализации в результат
        const string GET_LIST_RESULT_LIST_NAME = "List";
        /// <summary>
        /// Result key for the number of cleaned items; it is set to 0 when cleaning reports no
        /// items or an error code.
        /// </summary>
        const string CLEAN_TAILS_RESULT = "Cleaned";
        /// <summary>
        /// InvokeMethod seeds this entry with an unknown-method message and removes it only when
        /// Result ends up as boolean true, so any handler that leaves Result false keeps whatever
        /// text is here.
        /// </summary>
        const string ERROR_ARGUMENT_NAME = "Error";

        /// <summary>
        /// Used both as the LicensingException text when a licensed method is blocked and as the
        /// Error value returned to the caller.
        /// </summary>
        const string DEMO_MESSAGE = "Модуль подключения к ГИС МТ не лицензирован! Работа с настоящим подключением к ГИС МТ невозможна.";

        // Состояние лицензии по устройствам и для вызовов не с терминала
        private Dictionary<DeviceInfo, bool> _licenseStates = new Dictionary<DeviceInfo, bool>();
        /// <summary>
        /// Demo flag for calls whose session has no device; it starts as true, so such calls count
        /// as demo until CheckLicenseLimitations runs without a session device.
        /// </summary>
        private bool _nonTerminalDemo = true;

        /// <summary>
        /// Serializes InvokeMethod and CheckLicenseLimitations, so license state cannot change in
        /// the middle of a call and only one operation runs at a time on this connector.
        /// </summary>
        private object _lockInvoke = new object();

        /// <summary>
        /// Включен/деинициализировать модуль
        /// </summary>
        private bool _enabled = false;
        /// <summary>
        /// The setter calls Initialize or Deinitialize on every assignment, even when the value is
        /// unchanged, so assigning true twice logs the initialization twice.
        /// </summary>
        public bool Enabled
        {
            get { return this._enabled; }
            set
            {
                this._enabled = value;
                if (_enabled) Initialize();
                else Deinitialize();
            }
        }

        [Description("Идентификатор.")]
        public string Id { get; set; }

        /// <summary>
        /// Проинициализирован ли коннектор
        /// </summary>
        public bool Initialized { get; protected set; }

        int _timeout = 0;
        public int Timeout
        {
            get { return _timeout; }
            set { _timeout = value; }
        }

        TimeoutBehavaior timeoutBehavaior = TimeoutBehavaior.Disconnected;
        public TimeoutBehavaior TimeoutBehavaior
        {
            get { return timeoutBehavaior; }
            set { timeoutBehavaior = value; }
        }

        public bool IsSelfTimeoutBehavior { get { return false; } }

        public bool IsSupportDeviceInfoInArgs { get { return true; } }

        // Ядро коннектора для эмуляции или нет
        private IMarcyroniaConnectorCore _core = new MarcyroniaConnectorCoreTest();

        /// <summary>
        /// Computes the demo flag from the supported systems and stores it either under the current
        /// session's device or in _nonTerminalDemo. It stores the state before throwing, so later
        /// InvokeMethod calls from the same device see it even though this call fails when the
        /// license is demo and the real core is in use.
        /// </summary>
        public void CheckLicenseLimitations(List<LicenseExternalSystem> supportedSystems)
        {
            lock (_lockInvoke)
            {
                bool newLicenseState = InternalGetDemoLicense(supportedSystems);

                ServerSession session = ServerSession.Get();
                DeviceInfo device = null;
                if (session != null) device = session.DeviceInfo;

                // A missing session and a session without DeviceInfo both fall into the
                // non-terminal slot.
                if (device == null) _nonTerminalDemo = newLicenseState;
                else
                {
                    // CheckDemo reads the dictionary under this same lock.
                    lock (_licenseStates)
                    {
                        _licenseStates[device] = newLicenseState;
                    }
                }

                if (newLicenseState && !this.Emulator)
                    throw new LicensingException(LR.Get("Лицензия не поддерживает работу с серивисом ГИС МТ."));

            }
        }

        /// <summary>
        /// Returns false (licensed) as soon as any entry's Type equals "ismp", ignoring case. A
        /// null list, an empty list or no match returns true (demo). For example, types "abc" and
        /// "ISMP" give false, while a single null type gives true.
        /// </summary>
        private bool InternalGetDemoLicense(List<LicenseExternalSystem> supportedSystems)
        {
            if (supportedSystems == null) return true;
            foreach (LicenseExternalSystem system in supportedSystems)
            {
                // Entries with no Type are skipped rather than compared.
                if (system.Type == null) continue;
                if (string.Compare(system.Type, "ismp", true) == 0) return false;
            }
            return true;
        }

        public void NeedExchangeBooks(InvokeArgs invokeArgs, InvokeResult invokeResult, DeviceInfo deviceInfo)
        {
            // Обязательный метод для всех коннекторов. Нам книги обмена не нужны, но делаем заглушку.
        }

        /// <summary>
        /// Инициализация модуля
        /// </summary>
        public void Initialize()
        {
            // The logged URLs are whatever the core holds at that moment, so the log reflects
            // settings assigned before Enabled was set to true.
            Initialized = true;
            StringBuilder sb = new StringBuilder();
            sb.Append("ISMP URL: ").AppendLine(this.ISMPConnectionUrl);
            sb.Append("SUZ URL: ").AppendLine(this.SUZConnectionUrl);
            sb.Append("SUZ auth URL: ").AppendLine(this.SUZAuthConnectionUrl);
            Log.Write("MarcyroniaConnector Initialized." + sb.ToString(), Log.LogType.Log);
        }

        /// <summary>
        /// Деинициализация коннектора
        /// </summary>
        public void Deinitialize()
        {
            Initialized = false;
        }

        /// <summary>
        /// Режим эмуляции.
        /// </summary>
        public bool Emulator
        {
            get
            {
                // The mode has no flag of its own; it is read from the core's runtime type, so a
                // new connector starts in emulation because _core is created as the test core.
                return _core is MarcyroniaConnectorCoreTest;
            }
            set
            {
                // The core is replaced only on a real change. The new core receives the current
                // settings through CopySettingsTo before it takes over; any other state held by
                // the old core is dropped with it.
                if (value != this.Emulator)
                {
                    IMarcyroniaConnectorCore newCore;
                    if (value) newCore = new MarcyroniaConnectorCoreTest();
                    else newCore = new MarcyroniaConnectorCore();
                    _core.CopySettingsTo(newCore);
                    _core = newCore;
                }
            }
        }

        /// <summary>
        /// Настройки
        /// </summary>
        public string ISMPCertificateThumb
        {
            // Like every setting below, this is a pass-through to whichever core is current, so it
            // can be assigned before or after switching Emulator.
            get { return _core.ISMPCertificateThumb; }
            set { _core.ISMPCertificateThumb = value; }
        }
        
        public string UriSignService
        {
            get { return _core.UriSignService; }
            set { _core.UriSignService = value; }
        }

        public string ISMPConnectionUrl
        {
            get { return _core.ISMPConnectionUrl; }
            set { _core.ISMPConnectionUrl = value; }
        }

        public string SUZClientToken
        {
            get { return _core.SUZClientToken; }
            set { _core.SUZClientToken = value; }
        }
        public string SUZOmsId
        {
            get { return _core.SUZOmsId; }
            set { _core.SUZOmsId = value; }
        }

        public string SUZConnectionUrl
        {
            get { return _core.SUZConnectionURL; }
            set { _core.SUZConnectionURL = value; }
        }
        
        [Description("Строка подключения к серверу авторизации СУЗ")]
        public string SUZAuthConnectionUrl
        {
            get { return _core.SUZAuthConnectionURL; }
            set { _core.SUZAuthConnectionURL = value; }
        }        
        
        [Description("Идентификатор соединения для авторизации СУЗ")]
        public string SUZConnectionId
        {
            get { return _core.SUZConnectionId; }
            set { _core.SUZConnectionId = value; }
        }        

        public int SUZEmissionRequestTimeout
        {
            get { return _core.SUZEmissionRequestTimeout; }
            set { _core.SUZEmissionRequestTimeout = value; }
        }

        public string ContractNumber
        {
            get { return _core.ContractNumber; }
            set { _core.ContractNumber = value; }
        }
        
        public DateTime? ContractDate
        {
            get { return _core.ContractDate; }
            set { _core.ContractDate = value; }
        }
        
        public string ContactPerson
        {
            get { return _core.ContactPerson; }
            set { _core.ContactPerson = value; }
        }
        
        public string INN
        {
            get { return _core.INN; }
            set { _core.INN = value; }
        }

        public string EmissionRegistrarId
        {
            get { return _core.EmissionRegistrarId; }
            set { _core.EmissionRegistrarId = value; }
        }

        public string LabelTemplateId
        {
            get { return _core.LabelTemplateId; }
            set { _core.LabelTemplateId = value; }
        }

        public string DeliveryAddress
        {
            get { return _core.DeliveryAddress; }
            set { _core.DeliveryAddress = value; }
        }

        public int CISAutoEmissionDayCount
        {
            // Maps to the core's CISRequestOrderDocDayBeforeCount; InvokeGetSettings reports it
            // under the outward name CISAutoEmissionDayCount.
            get { return _core.CISRequestOrderDocDayBeforeCount; }
            set { _core.CISRequestOrderDocDayBeforeCount = value; }
        }

        public int CISAutoEmissionDocCount
        {
            // Maps to the core's CISRequestOrderDocBeforeCount and is reported as
            // CISAutoEmissionDocCount.
            get { return _core.CISRequestOrderDocBeforeCount; }
            set { _core.CISRequestOrderDocBeforeCount = value; }
        }

        public ProductGroup ProductGroup
        {
            get { return _core.ProductGroup; }
            set { _core.ProductGroup = value; }
        }

        public bool EmitOnlyRequestedCIS
        {
            get { return _core.EmitOnlyRequestedCIS; }
            set { _core.EmitOnlyRequestedCIS = value; }
        }

        #endregion

        /// <summary>
        /// Defaults to demo: a session device with no recorded state is treated as demo, and calls
        /// without a device use _nonTerminalDemo. For example, a terminal that never passed through
        /// CheckLicenseLimitations gets true here.
        /// </summary>
        private bool CheckDemo()
        {
            bool isDemo = true;

            DeviceInfo device = null;

            ServerSession session = ServerSession.Get();
            if (session != null) device = session.DeviceInfo;

            if (device != null)
            {
                lock (_licenseStates)
                {
                    if (_licenseStates.ContainsKey(device))
                        isDemo = _licenseStates[device];
                }
            }
            else isDemo = _nonTerminalDemo;

            return isDemo;
        }

        /// <summary>
        /// Expects args[0] to be an InvokeArgs. When it is not, this logs and returns null instead
        /// of an InvokeResult, so callers must handle both a null return and a result object.
        /// </summary>
        public object InvokeMethod(string methodName, object[] args)
        {
            lock (_lockInvoke)
            {
                // The license state is read while the invoke lock is held, before any argument
                // validation.
                bool isDemo = CheckDemo();

                if (args == null || args.Length == 0)
                {
                    Log.Write("MarcyroniaConnector.InvokeMethod: неверный массив аргументов");
                    return null;
                }
                InvokeArgs invokeArgs = args[0] as InvokeArgs;
                if (invokeArgs == null)
                {
                    Log.Write("MarcyroniaConnector.InvokeMethod: invokeArgs == null");
                    return null;
                }
                // Logs the arguments before RemoveNullOrEmpty runs, so the log line still shows
                // entries that the handler will not receive.
                Log.Write("InvokeMethod." + methodName + "(" + GetArgumentListString(invokeArgs) + ")", Log.LogType.Log);

                InvokeResult ir = new InvokeResult();
                // The result starts as a failure with an unknown-method error. Handlers that
                // return without touching Result or Error, such as the document-id handlers when
                // the core returns an empty id, leave this default in place.
                ir.Result = false;
                ir.Results[ERROR_ARGUMENT_NAME] = "Неизвестный метод";

                try
                {
                    // Only names registered with NeedLicense true are blocked in demo mode. Names
                    // missing from the table report false from IsNeedLicenseToInvokeMethod and
                    // fall through to the unknown-method result.
                    if (isDemo && !Emulator && IsNeedLicenseToInvokeMethod(methodName))
                        throw new LicensingException(DEMO_MESSAGE);
                    // Empty arguments are stripped before the handler sees them.
                    invokeArgs.RemoveNullOrEmpty();
                    // Методы вызываются через список, заполняемый в InitInvokeList.
                    Action<InvokeArgs, InvokeResult> invokeFunc = GetInvoke(methodName);
                    // A name missing from the table yields null here, so nothing runs and the
                    // default error stays.
                    if (invokeFunc != null) invokeFunc.Invoke(invokeArgs, ir);
                }
                catch (LicensingException)
                {
                    // This catches a LicensingException thrown by the check above or by a handler,
                    // and reports it as a demo refusal with IsDemo set.
                    ir.Result = false;
                    ir.IsDemo = true;
                    ir.Results[ERROR_ARGUMENT_NAME] = DEMO_MESSAGE;
                    Log.Write("MarcyroniaConnector.InvokeMethod." + DEMO_MESSAGE);
                }
                catch (Exception ex)
                {
                    // Any other exception's message becomes the Error entry, so core failures
                    // reach the caller as text rather than as an exception.
                    ir.Result = false;
                    ir.Results[ERROR_ARGUMENT_NAME] = ex.Message;
                    Log.Write("MarcyroniaConnector.InvokeMethod", ex);
                }

                // Если результат выполнения метода есть и это True, то очищаем результирующую таблицу, 
                // чтобы в ней не было остатков предыдущих ошибок.
                if (ir.Result is bool && (bool)ir.Result)
                    ir.RemoveArg(ERROR_ARGUMENT_NAME);

                return ir;
            }
        }

        #region Методы коннектора - private 
        
        #region Localcache

        /// <summary>
        /// Очистить хвост из указанного списка идентивикаторов
        /// </summary>
        private void InvokeCleanTails(InvokeArgs invokeArgs, InvokeResult ir)
        {
            // Only a positive count counts as success. Zero or a negative value is treated as
            // failure: Cleaned becomes 0 and the raw value goes into Error as a code. For example,
            // a return of -2 gives Result false, Cleaned 0 and Error -2.
            Log.Write("Gonna clean tails by list of IDs", Log.LogType.Log);
            int cleanedCount = _core.CleanTails(invokeArgs);
            if (cleanedCount > 0)
            {
                Log.Write(String.Format("Clean tails result: {0} items", cleanedCount), Log.LogType.Log);
                ir.Result = true;
                ir[CLEAN_TAILS_RESULT] = cleanedCount;
            }
            else
            {
                Log.Write($"Clean tails error: code {cleanedCount} ", Log.LogType.Log);
                ir.Result = false;
                ir[CLEAN_TAILS_RESULT] = 0;
                ir[ERROR_ARGUMENT_NAME] = cleanedCount;
            }
        }

        /// <summary>
        /// Очистить все кодовыепоследовательности, требование по которым удовлетворены и ниже указанной даты формирования или использования
        /// </summary>
        private void InvokeCleanTailsByDate(InvokeArgs invokeArgs, InvokeResult ir)
        {
            // Uses the same rule as InvokeCleanTails: a positive count is success, and zero or a
            // negative code is a failure whose value is placed in Error.
            Log.Write("Gonna clean tails by date", Log.LogType.Log);
            int cleanedCount = _core.CleanTailsByDate(invokeArgs);
            if (cleanedCount > 0)
            {
                Log.Write(String.Format("Clean tails result: {0} items", cleanedCount), Log.LogType.Log);
                ir.Result = true;
                ir[CLEAN_TAILS_RESULT] = cleanedCount;
            }
            else
            {
                Log.Write($"Clean tails error: code {cleanedCount} ", Log.LogType.Log);
                ir.Result = false;
                ir[CLEAN_TAILS_RESULT] = 0;
                ir[ERROR_ARGUMENT_NAME] = cleanedCount;
            }
        }

        /// <summary>
        /// Очистить локальный "хвост"
        /// </summary>
        private void InvokeReleaseLine(InvokeArgs args, InvokeResult result)
        {
            // Copies the core's Result and every result entry, overwriting keys of the same name.
            // If the reply has no Error entry, the default one remains, and InvokeMethod removes
            // it only when the copied Result is boolean true.
            InvokeResult reply = _core.ReleaseLine(args);
            result.Result = reply.Result;
            foreach (DictionaryEntry pair in reply.Results) result.Results[pair.Key] = pair.Value;
        }

        private void InvokeReleaseLines(InvokeArgs args, InvokeResult result)
        {
            // Follows the same copy rule as InvokeReleaseLine for the multi-line variant.
            InvokeResult reply = _core.ReleaseLines(args);
            result.Result = reply.Result;
            foreach (DictionaryEntry pair in reply.Results) result.Results[pair.Key] = pair.Value;
        }

        private void InvokeGetSUZConnectionId(InvokeArgs invokeArgs, InvokeResult result)
        {
            // Success requires Status to equal "SUCCESS" exactly, including case. A null reply or
            // an empty status gives "empty responce", and any other status returns the reply's
            // RejectionReason as the error.
            RegistrationResponce reply = _core.GetConnectionId(invokeArgs);

            if (reply == null || String.IsNullOrEmpty(reply.Status)) // такого быть не должно
            {
                result.Result = false;
                result[ERROR_ARGUMENT_NAME] = "empty responce";
                return;
            }
            if (reply.Status == "SUCCESS")
            {
                result.Result = true;
                result["ConnectionId"] = reply.OmsConnection;
            }
            else
            {
                result.Result = false;
                result[ERROR_ARGUMENT_NAME] = reply.RejectionReason;
            }
        }

        #endregion

        #region invoke
        private void InvokeGetDocumentStatusISMP(InvokeArgs invokeArgs, InvokeResult ir)
        {
            // A null reply leaves the default unknown-method error, while any non-null row is
            // returned under "DocInfo".
            Row reply = _core.GetDocumentStatusISMP(invokeArgs);

            if (reply != null)
            {
                ir.Result = true;
                ir["DocInfo"] = reply;
            }
        }

        /// <summary>
        /// Maps each method name to its handler and to whether it needs a license; the table is
        /// filled once, on the first lookup.
        /// </summary>
        Dictionary<string, InvokeInfo> _invokeList = new Dictionary<string, InvokeInfo>();

        /// <summary>
        /// Calls InitInvokeList on every lookup; after the first fill, the Count check makes that
        /// call return at once.
        /// </summary>
        private Action<InvokeArgs, InvokeResult> GetInvoke(string name)
        {
            lock (_invokeList)
            {
                InitInvokeList();
                if (_invokeList.ContainsKey(name)) return _invokeList[name].InvokeFunc;
                return null;
            }
        }

        /// <summary>
        /// Names that are not in the table need no license, so they reach the dispatch step and end
        /// in the unknown-method result.
        /// </summary>
        private bool IsNeedLicenseToInvokeMethod(string name)
        {
            lock (_invokeList)
            {
                InitInvokeList();
                if (_invokeList.ContainsKey(name)) return _invokeList[name].NeedLicense;
                return false;
            }
        }

        /// <summary>
        /// Callers already hold this lock, and C# lock is re-entrant, so taking it again here
        /// cannot deadlock. The Count guard makes the table fill only once.
        /// </summary>
        private void InitInvokeList()
        {
            lock (_invokeList)
            {
                if (_invokeList.Count > 0) return; // Раз только запуск.

                #region Локальные методы

                // Entries with NeedLicense false (the local cache operations, settings, connection
                // checks, signature check, document status and connection id) still run in demo
                // mode.
                _invokeList[METHOD_RELEASE_TEMP_LINE] = new InvokeInfo() {InvokeFunc = InvokeReleaseLine, NeedLicense = false};
                _invokeList[METHOD_RELEASE_TEMP_LINS] = new InvokeInfo() { InvokeFunc = InvokeReleaseLines, NeedLicense = false };
                _invokeList[METHOD_CLEAN_CIS_LIST_TAILS] = new InvokeInfo() { InvokeFunc = InvokeCleanTails, NeedLicense = false };
                _invokeList[METHOD_CLEAN_CIS_LIST_TAILS_BY_DATE] = new InvokeInfo() { InvokeFunc = InvokeCleanTailsByDate, NeedLicense = false };
                _invokeList[METHOD_GET_SETTINGS] = new InvokeInfo() { InvokeFunc = InvokeGetSettings, NeedLicense = false };

                #endregion

                _invokeList[METHOD_GET_CIS_LIST] = new InvokeInfo() { InvokeFunc = InvokeGetCISList, NeedLicense = true };
                _invokeList[METHOD_REQUEST_CIS] = new InvokeInfo() { InvokeFunc = InvokeRequestCIS, NeedLicense = true };
                _invokeList[METHOD_CIRCULATION_IN] = new InvokeInfo() { InvokeFunc = InvokeCirculationIn, NeedLicense = true };
                _invokeList[METHOD_CIRCULATION_IN_IMPORT] = new InvokeInfo() { InvokeFunc = InvokeCirculationInImport, NeedLicense = true };
                _invokeList[METHOD_CIRCULATION_IN_IMPORT_FTS] = new InvokeInfo() { InvokeFunc = InvokeCirculationInImportFTS, NeedLicense = true };
                _invokeList[METHOD_CHECK_CONNECTION_ISMP] = new InvokeInfo() { InvokeFunc = InvokeCheckConnectionISMP, NeedLicense = false };
                _invokeList[METHOD_CHECK_CONNECTION_SUZ] = new InvokeInfo() { InvokeFunc = InvokeCheckConnectionSUZ, NeedLicense = false };
                _invokeList[METHOD_AGGREGATION] = new InvokeInfo() { InvokeFunc = InvokeAggregation, NeedLicense = true };
                _invokeList[METHOD_DISAGGREGATION] = new InvokeInfo() { InvokeFunc = InvokeDisaggregation, NeedLicense = true };
                _invokeList[METHOD_REAGGREGATION] = new InvokeInfo() { InvokeFunc = InvokeReaggregation, NeedLicense = true };
                _invokeList[METHOD_CHECKSIGN] = new InvokeInfo() { InvokeFunc = InvokeCheckSign, NeedLicense = false };
                _invokeList[METHOD_GET_REMAINS_DOC_LIST] = new InvokeInfo() { InvokeFunc = InvokeGetRemainsDocList, NeedLicense = true };
                _invokeList[METHOD_REMAINS_INFO_SEND] = new InvokeInfo() { InvokeFunc = InvokeRemainsInfoSend, NeedLicense = true };
                _invokeList[METHOD_REMAINS_CIRCULATION_IN] = new InvokeInfo() { InvokeFunc = InvokeRemainsCirculationIn, NeedLicense = true };
                _invokeList[METHOD_CHECKSIGN] = new InvokeInfo() { InvokeFunc = InvokeCheckSign, NeedLicense = false };

                _invokeList[METHOD_GET_DOC_STATUS] = new InvokeInfo() { InvokeFunc = InvokeGetDocumentStatusISMP, NeedLicense = false };
                _invokeList[METHOD_GET_CONNECTION_ID] = new InvokeInfo() { InvokeFunc = InvokeGetSUZConnectionId, NeedLicense = false };
            }
        }

        private void InvokeCheckSign(InvokeArgs invokeArgs, InvokeResult ir)
        {
            // Success here only means the core returned without throwing; a failed check is
            // reported solely through an exception that InvokeMethod turns into the Error entry.
            _core.CheckSign(invokeArgs);
            ir.Result = true;
        }

        private void InvokeCheckConnectionISMP(InvokeArgs invokeArgs, InvokeResult ir)
        {
            // Like the signature check, connection problems surface only as exceptions from the
            // core.
            _core.CheckConnectionISMP(invokeArgs);
            ir.Result = true;
        }

        private void InvokeCheckConnectionSUZ(InvokeArgs invokeArgs, InvokeResult ir)
        {
            _core.CheckConnectionSUZ(invokeArgs);
            ir.Result = true;
        }

        private void InvokeAggregation(InvokeArgs invokeArgs, InvokeResult ir)
        {
            // A non-empty document id gives success with "DocID"; an empty or null id leaves the
            // default error.
            string docId = _core.Aggregation(invokeArgs);
            if (!String.IsNullOrEmpty(docId))
            {
                ir["DocID"] = docId;
                ir.Result = true;
            }
        }

        private void InvokeGetRemainsDocList(InvokeArgs invokeArgs, InvokeResult ir)
        {
            // A null collection is a failure, while an empty collection is still a success with 0
            // items.
            RowCollection rows = _core.GetRemainsDocList(invokeArgs);
            if (rows != null)
            {
                Log.Write(String.Format("Result: {0} items", rows.Count), Log.LogType.Log);
                ir.Result = true;
                ir[GET_LIST_RESULT_LIST_NAME] = rows;
            }
        }

        private void InvokeRemainsInfoSend(InvokeArgs invokeArgs, InvokeResult ir)
        {
            string docId = _core.RemainsInfoSend(invokeArgs);
            if (!String.IsNullOrEmpty(docId))
            {
                ir["DocID"] = docId;
                ir.Result = true;
            }
        }

        private void InvokeRemainsCirculationIn(InvokeArgs invokeArgs, InvokeResult ir)
        {
            string docId = _core.RemainsCirculationIn(invokeArgs);
            if (!String.IsNullOrEmpty(docId))
            {
                Log.Write("Result: docid = " + docId, Log.LogType.Log);
                ir.Result = true;
                ir["DocID"] = docId;
            }
        }

        private void InvokeDisaggregation(InvokeArgs invokeArgs, InvokeResult ir)
        {
            string docId = _core.Disaggregation(invokeArgs);
            if (!String.IsNullOrEmpty(docId))
            {
                ir["DocID"] = docId;
                ir.Result = true;
            }
        }

        private void InvokeReaggregation(InvokeArgs invokeArgs, InvokeResult ir)
        {
            string docId = _core.Reaggregation(invokeArgs);
            if (!String.IsNullOrEmpty(docId))
            {
                ir["DocID"] = docId;
                ir.Result = true;
            }
        }

        private void InvokeGetCISList(InvokeArgs invokeArgs, InvokeResult ir)
        {
            RowCollection rows = _core.GetCISList(invokeArgs);
            if (rows != null)
            {
                Log.Write(String.Format("Result: {0} items", rows.Count), Log.LogType.Log);
                ir.Result = true;
                ir[GET_LIST_RESULT_LIST_NAME] = rows;
            }
        }

        private void InvokeGetSettings(InvokeArgs invokeArgs, InvokeResult ir)
        {
            // Always succeeds. Values are read through the properties, so they come from the
            // current core, and Demo is recomputed for the current session device at the time of
            // the call.
            ir.Result = true;
            ir["EmitOnlyRequestedCIS"] = EmitOnlyRequestedCIS;
            ir["CISAutoEmissionDocCount"] = CISAutoEmissionDocCount;
            ir["CISAutoEmissionDayCount"] = CISAutoEmissionDayCount;
            ir["DeliveryAddress"] = DeliveryAddress;
            ir["INN"] = INN;
            ir["ContactPerson"] = ContactPerson;
            ir["ContractDate"] = ContractDate;
            ir["ContractNumber"] = ContractNumber;
            ir["SUZEmissionRequestTimeout"] = SUZEmissionRequestTimeout;
            ir["SUZConnectionUrl"] = SUZConnectionUrl;
            ir["SUZOmsId"] = SUZOmsId;
            ir["ISMPConnectionUrl"] = ISMPConnectionUrl;
            ir["ISMPCertificateThumb"] = ISMPCertificateThumb;
            ir["Emulator"] = Emulator;
            ir["Demo"] = CheckDemo();
            ir["Initialized"] = Initialized;
            ir["Enabled"] = Enabled;
            ir["ProductGroup"] = ProductGroup;
            ir["SuzAuthUrl"] = SUZAuthConnectionUrl;
            ir["ConnId"] = SUZConnectionId;
        }

        private void InvokeRequestCIS(InvokeArgs invokeArgs, InvokeResult ir)
        {
            // If this throws, the core is never asked to place the order and InvokeMethod reports
            // the exception.
            EmergencyState.CheckAndThrow();

            string docId = _core.RequestCIS(invokeArgs);
            if (!String.IsNullOrEmpty(docId))
            {
                Log.Write("Result: DocID = " + docId, Log.LogType.Log);
                ir.Result = true;
                ir["DocID"] = docId;
            }
        }

        private void InvokeCirculationIn(InvokeArgs invokeArgs, InvokeResult ir)
        {
            // Uses the same document-id rule as the other document handlers: a non-empty id is
            // success, anything else leaves the default error.
            string docId = _core.CirculationIN(invokeArgs);
            if (!String.IsNullOrEmpty(docId))
            {
                Log.Write("Result: docid = " + docId, Log.LogType.Log);
                ir.Result = true;
                ir["DocID"] = docId;
            }
        }

        private void InvokeCirculationInImport(InvokeArgs invokeArgs, InvokeResult ir)
        {
            string docId = _core.CirculationINImport(invokeArgs);
            if (!String.IsNullOrEmpty(docId))
            {
                Log.Write("Result: docid = " + docId, Log.LogType.Log);
                ir.Result = true;
                ir["DocID"] = docId;
            }
        }

        private void InvokeCirculationInImportFTS(InvokeArgs invokeArgs, InvokeResult ir)
        {
            string docId = _core.CirculationINImportFTS(invokeArgs);
            if (!String.IsNullOrEmpty(docId))
            {
                Log.Write("Result: docid = " + docId, Log.LogType.Log);
                ir.Result = true;
                ir["DocID"] = docId;
            }
        }
        #endregion

        #region вспомагательные методы
        /// <summary>
        /// Строки аргументов аргументы для записи в лог
        /// </summary>
        /// <param name="invokeArgs"></param>
        /// <returns>Строка аргументов</returns>
        private string GetArgumentListString(InvokeArgs invokeArgs)
        {
            // Builds "name = [value]" pairs separated by ", " and skips empty names. For example,
            // Count=5 and Ids holding "a" and "b" give "Count = [5], Ids = [[a], [b]]".
            StringBuilder sb = new StringBuilder();
            bool isFirst = true;
            foreach (string name in invokeArgs.ArgList.Keys)
            {
                if (String.IsNullOrEmpty(name)) continue;
                if (isFirst) isFirst = false;
                else sb.Append(", ");
                object value = invokeArgs[name];
                sb.Append(name).Append(" = ").Append(GetArgumentListStringObject(value));
            }
            return sb.ToString();
        }

        private string GetArgumentListStringObject(object obj)
        {
            // Null prints as "<null>" without brackets; every other value is wrapped in square
            // brackets.
            if (obj == null) return "<null>";
            StringBuilder sb = new StringBuilder();
            bool isFirst = true;
            sb.Append("[");
            // Row is tested first so that its fields print as "name = value" pairs; nested rows
            // and collections are expanded recursively. A string is not an ICollection, so it is
            // printed whole through ToString.
            if (obj is Row)
            {
                foreach (FieldValue fieldValue in (obj as Row).Fields)
                {
                    if (isFirst) isFirst = false;
                    else sb.Append(", ");
                    sb.Append(fieldValue.FieldName).Append(" = ").Append(GetArgumentListStringObject(fieldValue.Value));
                }
            }
            else if (obj is ICollection)
            {
                foreach (object o in (obj as ICollection))
                {
                    if (isFirst) isFirst = false;
                    else sb.Append(", ");
                    sb.Append(GetArgumentListStringObject(o));
                }
            }
            else
            {
                sb.Append(obj.ToString());
            }
            sb.Append("]");
            return sb.ToString();
        }
        #endregion

        #endregion

    }
}

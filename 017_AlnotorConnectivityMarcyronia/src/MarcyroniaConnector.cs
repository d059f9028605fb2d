/*
 * Exposes a connector that device apps call by method name. InvokeMethod takes an InvokeArgs from
 * args[0], looks the name up in a lazily built table of handlers and fills an InvokeResult. Every
 * handler delegates to the IMarcyroniaConnectorCore held in _core, which starts as the test core
 * and is replaced by the Emulator setter after copying its settings across.
 * CheckLicenseLimitations records, per session device or globally, whether the license lacks the
 * "ismp" system, and InvokeMethod reads that flag back through CheckDemo to refuse licensed
 * methods when the real core is in use. Both take _lockInvoke, so license checks and calls never
 * overlap.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Net.NetworkInformation;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.Text;
using Alnotor.Connectivity;
using Alnotor.Licensing;
using Alnotor.Marcyronia;
using Alnotor.Marcyronia.ISMP;
using Alnotor.Warehouse;
using TrueApiProductGroup = Alnotor.Marcyronia.ISMP.ISMPModel.ProductGroup;
using System.Runtime.CompilerServices;

namespace Alnotor.Connectivity.Marcyronia
{
    /// <summary>
    /// Routes named calls from device apps to an IMarcyroniaConnectorCore, either the emulator or
    /// the real core, and blocks licensed methods for demo devices. The settings properties all
    /// forward to whichever core is current.
    /// </summary>
    public class MarcyroniaConnector : IConnector, IConnectivityBase, IPlugin
    {
        /// <summary>
        /// Demo flag per calling device, written by CheckLicenseLimitations and read by CheckDemo,
        /// always under a lock on the dictionary itself. True means the license did not list the
        /// "ismp" system.
        /// </summary>
        private Dictionary<DeviceInfo, bool> _licenseStates = new Dictionary<DeviceInfo, bool>();
        /// <summary>
        /// Demo flag used when the session has no DeviceInfo. It starts true, so until
        /// CheckLicenseLimitations runs without a device, such calls count as demo.
        /// </summary>
        private bool _nonTerminalDemo = true;

        /// <summary>
        /// Switching on runs Initialize and switching off runs Deinitialize on every assignment,
        /// even when the value is unchanged.
        /// </summary>
        public bool Enabled
        {
            get
            {
                return _enabled;
            }
            set
            {
                _enabled = value;
                if (_enabled)
                {
                    Initialize();
                }
                else
                {
                    Deinitialize();
                }
            }
        }

        [Description("Идентификатор.")]
        public string Id { get; set; }

        public bool Initialized { get; protected set; }

        public int Timeout
        {
            get { return _timeout; }
            set
            {
                _timeout = value;
            }
        }

        public TimeoutBehavaior TimeoutBehavaior
        {
            get { return timeoutBehavaior; }
            set { timeoutBehavaior = value; }
        }

        public bool IsSelfTimeoutBehavior
        {
            get { return false; }
        }

        public bool IsSupportDeviceInfoInArgs
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Takes _lockInvoke so that a license change cannot interleave with a running
        /// InvokeMethod. The result is stored before any exception is thrown, so CheckDemo sees the
        /// demo state even when the caller handles the failure.
        /// </summary>
        public void CheckLicenseLimitations(List<LicenseExternalSystem> supportedSystems)
        {
            lock (_lockInvoke)
            {
                // True when the license has no "ismp" entry; see InternalGetDemoLicense.
                bool nonTerminalDemo = InternalGetDemoLicense(supportedSystems);

                DeviceInfo deviceInfo = null;
                ServerSession session = ServerSession.Get();
                if (session != null)
                {
                    deviceInfo = session.DeviceInfo;
                }
                // Without a session device, the result goes to the shared fallback flag instead of
                // the per-device map.
                if (deviceInfo == null)
                {
                    _nonTerminalDemo = nonTerminalDemo;
                }
                else
                {
                    lock (_licenseStates)
                    {
                        _licenseStates[deviceInfo] = nonTerminalDemo;
                    }
                }

                // The emulator core is allowed without the license, so only the real core makes
                // this call throw.
                if (nonTerminalDemo && !Emulator)
                    throw new LicensingException(LR.Get("Лицензия не поддерживает работу с серивисом ГИС МТ."));
            }
        }

        /// <summary>
        /// Returns false, meaning licensed, as soon as any entry has Type equal to "ismp" ignoring
        /// case. For example, a list with Type "ISMP" gives false. A null list, an empty list, or
        /// entries with null or other types all give true.
        /// </summary>
        private bool InternalGetDemoLicense(List<LicenseExternalSystem> supportedSystems)
        {
            if (supportedSystems == null)
            {
                return true;
            }
            foreach (LicenseExternalSystem supportedSystem in supportedSystems)
            {
                if (supportedSystem.Type != null && string.Compare(supportedSystem.Type, "ismp", ignoreCase: true) == 0)
                {
                    return false;
                }
            }
            return true;
        }

        public void NeedExchangeBooks(InvokeArgs invokeArgs, InvokeResult invokeResult, DeviceInfo deviceInfo)
        {
        }

        /// <summary>
        /// Only sets the flag and logs the three service URLs as read from the current core. No
        /// connection is opened here.
        /// </summary>
        public void Initialize()
        {
            Initialized = true;
            StringBuilder sb = new StringBuilder();
            sb.Append("ISMP URL: ").AppendLine(ISMPConnectionUrl);
            sb.Append("SUZ URL: ").AppendLine(SUZConnectionUrl);
            sb.Append("SUZ auth URL: ").AppendLine(SUZAuthConnectionUrl);
            Log.Write("MarcyroniaConnector Initialized." + sb.ToString(), Log.LogType.Everything);
        }

        public void Deinitialize()
        {
            Initialized = false;
        }

        #region Methods

        /// <summary>
        /// Reports true while _core is the test core. The core starts as
        /// MarcyroniaConnectorCoreTest, so a new connector begins in emulator mode.
        /// </summary>
        public bool Emulator
        {
            get
            {
                return (_core is MarcyroniaConnectorCoreTest);
            }
            set
            {
                // Assigning the current value does nothing, so settings are not copied again and
                // the core is not rebuilt.
                if (value != Emulator)
                {
                    IMarcyroniaConnectorCore newCore;
                    if (value)
                    {
                        newCore = new MarcyroniaConnectorCoreTest();
                    }
                    else
                    {
                        newCore = new MarcyroniaConnectorCore();
                    }
                    // Copies the settings before the swap, so every property below keeps its value
                    // across a mode change. Without this step the new core would start with its
                    // own defaults.
                    _core.CopySettingsTo(newCore);
                    _core = newCore;
                }
            }
        }

        /// <summary>
        /// From here on, each setting stores nothing in this class. It reads and writes the current
        /// _core, so a value set before an Emulator switch survives only through CopySettingsTo.
        /// </summary>
        public string ISMPCertificateThumb
        {
            get
            {
                return _core.ISMPCertificateThumb;
            }
            set
            {
                _core.ISMPCertificateThumb = value;
            }
        }

        public string UriSignService
        {
            get
            {
                return _core.UriSignService;
            }
            set
            {
                _core.UriSignService = value;
            }
        }

        public string ISMPConnectionUrl
        {
            get
            {
                return _core.ISMPConnectionUrl;
            }
            set
            {
                _core.ISMPConnectionUrl = value;
            }
        }

        public string SUZClientToken
        {
            get
            {
                return _core.SUZClientToken;
            }
            set
            {
                _core.SUZClientToken = value;
            }
        }

        public string SUZConnectionUrl
        {
            get
            {
                return _core.SUZConnectionURL;
            }
            set
            {
                _core.SUZConnectionURL = value;
            }
        }

        [Description("Строка подключения к серверу авторизации СУЗ")]
        public string SUZAuthConnectionUrl
        {
            get
            {
                return _core.SUZAuthConnectionURL;
            }
            set
            {
                _core.SUZAuthConnectionURL = value;
            }
        }

        public int SUZEmissionRequestTimeout
        {
            get
            {
                return _core.SUZEmissionRequestTimeout;
            }
            set
            {
                _core.SUZEmissionRequestTimeout = value;
            }
        }

        public string ContractNumber
        {
            get
            {
                return _core.ContractNumber;
            }
            set
            {
                _core.ContractNumber = value;
            }
        }

        public DateTime? ContractDate
        {
            get
            {
                return _core.ContractDate;
            }
            set
            {
                _core.ContractDate = value;
            }
        }

        public string ContactPerson
        {
            get
            {
                return _core.ContactPerson;
            }
            set
            {
                _core.ContactPerson = value;
            }
        }

        public string INN
        {
            get
            {
                return _core.INN;
            }
            set
            {
                _core.INN = value;
            }
        }

        public string EmissionRegistrarId
        {
            get
            {
                return _core.EmissionRegistrarId;
            }
            set
            {
                _core.EmissionRegistrarId = value;
            }
        }

        public string LabelTemplateId
        {
            get
            {
                return _core.LabelTemplateId;
			}
            set
            {
                _core.LabelTemplateId = value;
            }
        }

        public string DeliveryAddress
        {
            get
            {
                return _core.DeliveryAddress;
            }
            set
            {
                _core.DeliveryAddress = value;
            }
        }

        /// <summary>
        /// Maps to the core's CISRequestOrderDocDayBeforeCount; the public name differs from the
        /// core's.
        /// </summary>
        public int CISAutoEmissionDayCount
        {
            get
            {
                return _core.CISRequestOrderDocDayBeforeCount;
            }
            set
            {
                _core.CISRequestOrderDocDayBeforeCount = value;
            }
        }

        /// <summary>
        /// Maps to the core's CISRequestOrderDocBeforeCount.
        /// </summary>
        public int CISAutoEmissionDocCount
        {
            get
            {
                return _core.CISRequestOrderDocBeforeCount;
            }
            set
            {
                _core.CISRequestOrderDocBeforeCount = value;
            }
        }

        public TrueApiProductGroup ProductGroup
        {
            get
            {
                return _core.ProductGroup;
            }
            set
            {
                _core.ProductGroup = value;
            }
        }

        public bool EmitOnlyRequestedCIS
        {
            get
            {
                return _core.EmitOnlyRequestedCIS;
            }
            set
            {
                _core.EmitOnlyRequestedCIS = value;
            }
        }

        /// <summary>
        /// The getter returns whatever the core currently reports. The setter stores nothing, so
        /// assigning this property has no effect.
        /// </summary>
        [Description("Идентификатор соединения для авторизации СУЗ")]
        public string SUZConnectionId
        {
            get
            {
                return _core.SUZConnectionId;
            }
            set
            {
            }
        }

        /// <summary>
        /// Read-only in effect like SUZConnectionId: the setter body is empty.
        /// </summary>
        public string SUZOmsId
        {
            get
            {
                return _core.SUZOmsId;
            }
            set
            {
            }
        }
        /// <summary>
        /// After the flag changes on the core, each Demo and Prod OMS id and connection id is read
        /// and passed back through the core's setter. This makes those setters run again with the
        /// new flag in place.
        /// </summary>
        public bool IsSb{
          get{
              return _core.IsSb;
          }
          set{
            _core.IsSb = value;
            _core.SUZOmsIdDemo = _core.SUZOmsIdDemo;
            _core.SUZOmsIdProd = _core.SUZOmsIdProd;
            
            _core.SUZConnectionIdDemo = _core.SUZConnectionIdDemo;
            _core.SUZConnectionIdProd = _core.SUZConnectionIdProd;
            }
        }

        [Description("Идентификатор соединения для авторизации СУЗ")]
        public string SUZConnectionIdProd
        {
            get
            {
                return _core.SUZConnectionIdProd;
            }
            set
            {
                _core.SUZConnectionIdProd = value;
            }
        }
        public string SUZOmsIdProd
        {
            get
            {
                return _core.SUZOmsIdProd;
            }
            set
            {
                _core.SUZOmsIdProd = value;
            }
        }

        [Description("Идентификатор соединения для авторизации СУЗ")]
        public string SUZConnectionIdDemo
        {
            get
            {
                return _core.SUZConnectionIdDemo;
            }
            set
            {
                _core.SUZConnectionIdDemo = value;
            }
        }
        public string SUZOmsIdDemo
        {
            get
            {
                return _core.SUZOmsIdDemo;
            }
            set
            {
                _core.SUZOmsIdDemo = value;
            }
        }
				
        /// <summary>
        /// Resolves the demo flag for the current call. With a session device it uses that device's
        /// stored flag, and a device never passed through CheckLicenseLimitations counts as demo.
        /// Without a session device it uses _nonTerminalDemo.
        /// </summary>
        private bool CheckDemo()
        {
            bool nonTerminalDemo = true;
            DeviceInfo deviceInfo = null;
            ServerSession session = ServerSession.Get();
            if (session != null)
            {
                deviceInfo = session.DeviceInfo;
            }
            if (deviceInfo != null)
            {
                lock (_licenseStates)
                {
                    if (_licenseStates.ContainsKey(deviceInfo))
                    {
                        nonTerminalDemo = _licenseStates[deviceInfo];
                    }
                }
            }
            else
            {
                nonTerminalDemo = _nonTerminalDemo;
            }
            return nonTerminalDemo;
        }

        /// <summary>
        /// Entry point for device apps. It returns null for a missing args array or a
        /// non-InvokeArgs first element, and returns an InvokeResult otherwise. Errors never
        /// escape: they are written into the result under ERROR_ARGUMENT_NAME and logged.
        /// </summary>
        public object InvokeMethod(string methodName, object[] args)
        {
            lock (_lockInvoke)
            {
                // Resolved before argument checks, under the same lock that
                // CheckLicenseLimitations uses.
                bool nonTerminalDemo = CheckDemo();

                if (args == null || args.Length == 0)
                {
                    Log.Write("MarcyroniaConnector.InvokeMethod: неверный массив аргументов", Log.LogType.Errors);
                    return null;
                }

                InvokeArgs invokeArgs = args[0] as InvokeArgs;

                if (invokeArgs == null)
                {
                    Log.Write("MarcyroniaConnector.InvokeMethod: invokeArgs == null", Log.LogType.Errors);
                    return null;
                }

                // Logs the full argument tree through GetArgumentListString before any filtering
                // by RemoveNullOrEmpty.
                Log.Write("InvokeMethod." + methodName + "(" + GetArgumentListString(invokeArgs) + ")", Log.LogType.Everything);

                // Starts as a failure with an unknown-method message. The message survives when no
                // handler matches the name, or when a handler leaves Result false without
                // replacing the error entry.
                InvokeResult result = new InvokeResult();
                result.Result = false;
                result.Results[ERROR_ARGUMENT_NAME] = "Неизвестный метод";

                try
                {
                    // Only methods marked NeedLicense in _invokeList are refused, and only when
                    // the device is demo and the real core is active. Unknown names pass this
                    // check, because IsNeedLicenseToInvokeMethod returns false for them.
                    if (nonTerminalDemo && !Emulator && IsNeedLicenseToInvokeMethod(methodName))
                        throw new LicensingException(DEMO_MESSAGE);
                    
                    invokeArgs.RemoveNullOrEmpty();

                    // A null action means the name is not in the table, and the default failure
                    // result is returned.
                    Action<InvokeArgs, InvokeResult> action = GetInvoke(methodName);

                    if (action != null)
                    {
                        action(invokeArgs, result);
                    }
                }
                catch (LicensingException)
                {
                    result.Result = false;
                    result.IsDemo = true;
                    result.Results[ERROR_ARGUMENT_NAME] = DEMO_MESSAGE;

                    Log.Write("MarcyroniaConnector.InvokeMethod." + DEMO_MESSAGE, Log.LogType.Errors);
                }
                catch (Exception ex)
                {
                    // Uses the inner message only when the outer one is very short and the inner
                    // one is longer. For example, an outer message of "" with an inner message of
                    // "Connection refused" reports "Connection refused". An outer message of
                    // "Timed out" is kept as it stands.
                    if (ex.Message.Length < 5 && ex.InnerException != null &&
                        ex.InnerException.Message.Length > 5)
                        ex = ex.InnerException;

                    result.Result = false;
                    result.Results[ERROR_ARGUMENT_NAME] = ex.Message;
                    Log.Write("MarcyroniaConnector.InvokeMethod", ex, Log.LogType.Errors);
                }

                // The error entry is dropped only for a boolean true Result, so handlers that
                // succeed do not return the default unknown-method text.
                if (result.Result is bool && ((bool)result.Result))
                {
                    result.RemoveArg(ERROR_ARGUMENT_NAME);
                }

                return result;
            }
        }

        /// <summary>
        /// Fills the name-to-handler table once; later calls return early because the table is not
        /// empty. Both GetInvoke and IsNeedLicenseToInvokeMethod call it under the same lock, and
        /// the lock is re-entrant, so the nested lock here does not block.
        /// </summary>
        private void InitInvokeList()
        {
            lock (_invokeList)
            {
                if (_invokeList.Count > 0)
                    return;

                // NeedLicense true marks methods that a demo device cannot run against the real
                // core. Entries with false stay available to demo devices, for example settings,
                // connection checks and signature checks.
                _invokeList[METHOD_GET_RECEIPTS] = new InvokeInfo() { InvokeFunc = InvokeGetReceipts, NeedLicense = true };
                _invokeList[METHOD_REPORT_UTILISATION] = new InvokeInfo() { InvokeFunc = InvokeReportUtilisation, NeedLicense = true };
                _invokeList[METHOD_UTILISATION_REPORT_STATE] = new InvokeInfo() { InvokeFunc = InvokeUtilisationReportState, NeedLicense = true };
                _invokeList[METHOD_RELEASE_TEMP_LINE] = new InvokeInfo() { InvokeFunc = InvokeReleaseLine, NeedLicense = false };
                _invokeList[METHOD_RELEASE_TEMP_LINS] = new InvokeInfo() { InvokeFunc = InvokeReleaseLines, NeedLicense = false };
                _invokeList[METHOD_CLEAN_CIS_LIST_TAILS] = new InvokeInfo() { InvokeFunc = InvokeCleanTails, NeedLicense = false };
                _invokeList[METHOD_CLEAN_CIS_LIST_TAILS_BY_DATE] = new InvokeInfo() { InvokeFunc = InvokeCleanTailsByDate, NeedLicense = false };
                _invokeList[METHOD_GET_SETTINGS] = new InvokeInfo() { InvokeFunc = InvokeGetSettings, NeedLicense = false };
                _invokeList[METHOD_GET_CIS_LIST] = new InvokeInfo() { InvokeFunc = InvokeGetCISList, NeedLicense = true };
                _invokeList[METHOD_REQUEST_CIS] = new InvokeInfo() { InvokeFunc = InvokeRequestCIS, NeedLicense = true };
                _invokeList[METHOD_CIRCULATION_IN] = new InvokeInfo() { InvokeFunc = InvokeCirculationIn, NeedLicense = true };
                _invokeList[METHOD_CIRCULATION_IN_IMPORT] = new InvokeInfo() { InvokeFunc = InvokeCirculationInImport, NeedLicense = true};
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

        /// <summary>
        /// Reports success only when the core corrects at least one item. For zero or a negative
        /// value, the value itself is put under the error key as a code. For example, a return of
        /// -2 gives Cleaned = 0 and Error = -2, and a return of 5 gives Cleaned = 5 with Result
        /// true.
        /// </summary>
        private void InvokeCleanTails(InvokeArgs invokeArgs, InvokeResult ir)
        {
            Log.Write("Gonna clean tails by list of IDs", Log.LogType.Everything);

            int correctedCount = _core.CleanTails(invokeArgs);
            if (correctedCount > 0)
            {
                Log.Write($"Clean tails result: {correctedCount} items", Log.LogType.Everything);
                ir.Result = true;
                ir[CLEAN_TAILS_RESULT] = correctedCount;
            }
            else
            {
                Log.Write($"Clean tails error: code {correctedCount} ", Log.LogType.Everything);
                ir.Result = false;
                ir[CLEAN_TAILS_RESULT] = 0;
                ir[ERROR_ARGUMENT_NAME] = correctedCount;
            }
        }

        /// <summary>
        /// Same result rules as InvokeCleanTails, but the core selects the items by date rather
        /// than by a list of ids.
        /// </summary>
        private void InvokeCleanTailsByDate(InvokeArgs invokeArgs, InvokeResult ir)
        {
            Log.Write("Gonna clean tails by date", Log.LogType.Everything);

            int correctedCount = _core.CleanTailsByDate(invokeArgs);
            if (correctedCount > 0)
            {
                Log.Write($"Clean tails result: {correctedCount} items", Log.LogType.Everything);
                ir.Result = true;
                ir[CLEAN_TAILS_RESULT] = correctedCount;
            }
            else
            {
                Log.Write($"Clean tails error: code {correctedCount} ", Log.LogType.Everything);
                ir.Result = false;
                ir[CLEAN_TAILS_RESULT] = 0;
                ir[ERROR_ARGUMENT_NAME] = correctedCount;
            }
        }

        /// <summary>
        /// Both release handlers pass the core's own InvokeResult through CopyResult. A null from
        /// the core leaves the default failure in place.
        /// </summary>
        private void InvokeReleaseLine(InvokeArgs args, InvokeResult result)
        {
            CopyResult(_core.ReleaseLine(args), result);
        }

        private void InvokeReleaseLines(InvokeArgs args, InvokeResult result)
        {
            CopyResult(_core.ReleaseLines(args), result);
        }

        /// <summary>
        /// Clears the default error before copying, so the target ends up with exactly the source's
        /// Result plus its entries. Source keys overwrite target keys of the same name.
        /// </summary>
        private void CopyResult(InvokeResult source, InvokeResult target)
        {
            if (source == null)
                return;
            target.Result = source.Result;
            target.RemoveArg(ERROR_ARGUMENT_NAME);
            foreach (string key in source.Results.Keys)
            {
                target.Results[key] = source.Results[key];
            }
        }

        /// <summary>
        /// Only an exact, case-sensitive "SUCCESS" status counts as success and returns
        /// OmsConnection as ConnectionId. Any other non-empty status reports RejectionReason as the
        /// error.
        /// </summary>
        private void InvokeGetSUZConnectionId(InvokeArgs invokeArgs, InvokeResult result)
        {

            RegistrationResponce responce = _core.GetConnectionId(invokeArgs);

            if (responce == null || string.IsNullOrEmpty(responce.Status))
            {
                result.Result = false;
                result[ERROR_ARGUMENT_NAME] = "empty responce";
                return;
            }

            if (responce.Status == "SUCCESS")
            {
                result.Result = true;
				result["ConnectionId"] = responce.OmsConnection;               
            }
            else
            {
                result.Result = false;
                result[ERROR_ARGUMENT_NAME] = responce.RejectionReason;
            }
        }
        /// <summary>
        /// A null row from the core leaves Result false and the default error in place.
        /// </summary>
        private void InvokeGetDocumentStatusISMP(InvokeArgs invokeArgs, InvokeResult ir)
        {
            Row responce = _core.GetDocumentStatusISMP(invokeArgs);
            if (responce != null)
            {
                ir.Result = true;
                ir["DocInfo"] = responce;
            }
        }

        /// <summary>
        /// Returns the delegate registered for the exact method name; a name not in the table gives
        /// null.
        /// </summary>
        private Action<InvokeArgs, InvokeResult> GetInvoke(string name)
        {
            lock (_invokeList)
            {
                InitInvokeList();
                if (_invokeList.ContainsKey(name))
                {
                    return _invokeList[name].InvokeFunc;
                }
                return null;
            }
        }

        /// <summary>
        /// Names not in the table report false, so they are never refused for licensing. They fail
        /// later as unknown methods instead.
        /// </summary>
        private bool IsNeedLicenseToInvokeMethod(string name)
        {
            lock (_invokeList)
            {
                InitInvokeList();
                if (_invokeList.ContainsKey(name))
                {
                    return _invokeList[name].NeedLicense;
                }
                return false;
            }
        }

        /// <summary>
        /// These three checks report success simply because the core call returned. Any exception
        /// it throws becomes the error text in InvokeMethod's catch.
        /// </summary>
        private void InvokeCheckSign(InvokeArgs invokeArgs, InvokeResult ir)
        {
            _core.CheckSign(invokeArgs);
            ir.Result = true;
        }

        private void InvokeCheckConnectionISMP(InvokeArgs invokeArgs, InvokeResult ir)
        {
            _core.CheckConnectionISMP(invokeArgs);
            ir.Result = true;
        }

        private void InvokeCheckConnectionSUZ(InvokeArgs invokeArgs, InvokeResult ir)
        {
            _core.CheckConnectionSUZ(invokeArgs);
            ir.Result = true;
        }

        /// <summary>
        /// Handles its own exceptions, so InvokeMethod's catch is not reached. It fills ErrorType
        /// and ErrorMessage, while the default Error entry from InvokeMethod also stays, since
        /// Result is false. An empty report id leaves Result false with no error details.
        /// </summary>
        private void InvokeReportUtilisation(InvokeArgs invokeArgs, InvokeResult ir)
        {
            try
            {
                string outputDocumentId = _core.ReportUtilisations(invokeArgs);

                if (!String.IsNullOrEmpty(outputDocumentId))
                {
                    ir["ReportId"] = outputDocumentId;
                    ir.Result = true;
                }
            }
            catch (Exception ex)
            {
                // Swaps to the inner exception only when the outer message lacks the exact
                // lowercase text "error" and the inner one contains it. The check is
                // case-sensitive, so "Error" does not match.
                if (!ex.Message.Contains("error") && ex.InnerException != null &&
                    ex.InnerException.Message.Contains("error"))
                    ex = ex.InnerException;

                ir.Result = false;
                ir["ErrorType"] = ex.GetType().ToString();
                ir["ErrorMessage"] = ex.Message;
            }
        }

        /// <summary>
        /// Item1 of the core's pair is stored as State and Item2 as ErrorReason. Errors are handled
        /// the same way as in InvokeReportUtilisation.
        /// </summary>
        private void InvokeUtilisationReportState(InvokeArgs invokeArgs, InvokeResult ir)
        {
            try
            {
                var utilisationReportState = _core.UtilisationReportState(invokeArgs);

                ir.SetField("State", utilisationReportState.Item1);
                ir.SetField("ErrorReason", utilisationReportState.Item2);

                ir.Result = true;
            }
            catch (Exception ex)
            {
                if (!ex.Message.Contains("error") && ex.InnerException != null &&
                    ex.InnerException.Message.Contains("error"))
                    ex = ex.InnerException;

                ir.Result = false;
                ir["ErrorType"] = ex.GetType().ToString();
                ir["ErrorMessage"] = ex.Message;
            }
        }

        /// <summary>
        /// Returns the core's receipt text as Receipt. Errors follow the same pattern as the other
        /// utilisation handlers.
        /// </summary>
        private void InvokeGetReceipts(InvokeArgs invokeArgs, InvokeResult ir)
        {
            try
            {
                string receipt = _core.UtilisationReportReceipts(invokeArgs);

                ir.SetField("Receipt", receipt);
                ir.Result = true;
            }
            catch (Exception ex)
            {
                if (!ex.Message.Contains("error") && ex.InnerException != null &&
                    ex.InnerException.Message.Contains("error"))
                    ex = ex.InnerException;

                ir.Result = false;
                ir["ErrorType"] = ex.GetType().ToString();
                ir["ErrorMessage"] = ex.Message;
            }
        }
        
        /// <summary>
        /// The aggregation, disaggregation, reaggregation, remains and circulation handlers all
        /// succeed only on a non-empty document id, which is returned as DocID. An empty id leaves
        /// Result false with the default error entry.
        /// </summary>
        private void InvokeAggregation(InvokeArgs invokeArgs, InvokeResult ir)
        {
            string documentId = _core.Aggregation(invokeArgs);

            if (!String.IsNullOrEmpty(documentId))
            {
                ir["DocID"] = documentId;
                ir.Result = true;
            }
        }

        /// <summary>
        /// A null list means failure. An empty list still succeeds and is returned under List with
        /// a logged count of 0.
        /// </summary>
        private void InvokeGetRemainsDocList(InvokeArgs invokeArgs, InvokeResult ir)
        {
            RowCollection cisList = _core.GetRemainsDocList(invokeArgs);
            if (cisList != null)
            {
                Log.Write($"Result: {cisList.Count} items", Log.LogType.Everything);
                ir.Result = true;
                ir[GET_LIST_RESULT_LIST_NAME] = cisList;
            }
        }

        private void InvokeRemainsInfoSend(InvokeArgs invokeArgs, InvokeResult ir)
        {
            string documentId = _core.RemainsInfoSend(invokeArgs);
            if (!string.IsNullOrEmpty(documentId))
            {
                ir["DocID"] = documentId;
                ir.Result = true;
            }
        }

        private void InvokeRemainsCirculationIn(InvokeArgs invokeArgs, InvokeResult ir)
        {
            string documentId = _core.RemainsCirculationIn(invokeArgs);
            if (!string.IsNullOrEmpty(documentId))
            {
                Log.Write("Result: docid = " + documentId, Log.LogType.Everything);
                ir.Result = true;
                ir["DocID"] = documentId;
            }
        }

        private void InvokeDisaggregation(InvokeArgs invokeArgs, InvokeResult ir)
        {
            string documentId = _core.Disaggregation(invokeArgs);
            if (!String.IsNullOrEmpty(documentId))
            {
                ir["DocID"] = documentId;
                ir.Result = true;
            }
        }

        private void InvokeReaggregation(InvokeArgs invokeArgs, InvokeResult ir)
        {
            string documentId = _core.Reaggregation(invokeArgs);
            if (!String.IsNullOrEmpty(documentId))
            {
                ir["DocID"] = documentId;
                ir.Result = true;
            }
        }

        private void InvokeGetCISList(InvokeArgs invokeArgs, InvokeResult ir)
        {
            RowCollection cisList = _core.GetCISList(invokeArgs);
            if (cisList != null)
            {
                Log.Write($"Result: {cisList.Count} items", Log.LogType.Everything);
                ir.Result = true;
                ir[GET_LIST_RESULT_LIST_NAME] = cisList;
            }
        }

        /// <summary>
        /// Reports the settings as read from the current core, plus state from this class. Demo is
        /// computed for the calling device through CheckDemo, so different devices can see
        /// different values.
        /// </summary>
        private void InvokeGetSettings(InvokeArgs invokeArgs, InvokeResult ir)
        {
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
            ir["IsSb"] = IsSb;
        }

        /// <summary>
        /// EmergencyState.CheckAndThrow runs before the core request. Anything it throws reaches
        /// InvokeMethod's catch and becomes the error text, and no order is sent.
        /// </summary>
        private void InvokeRequestCIS(InvokeArgs invokeArgs, InvokeResult ir)
        {
            EmergencyState.CheckAndThrow();

            string documentId = _core.RequestCIS(invokeArgs);
            if (!string.IsNullOrEmpty(documentId))
            {
                Log.Write("Result: DocID = " + documentId, Log.LogType.Everything);
                ir.Result = true;
                ir["DocID"] = documentId;
            }
        }

        private void InvokeCirculationIn(InvokeArgs invokeArgs, InvokeResult ir)
        {
            string documentId = _core.CirculationIN(invokeArgs);
            if (!string.IsNullOrEmpty(documentId))
            {
                Log.Write("Result: docid = " + documentId, Log.LogType.Everything);
                ir.Result = true;
                ir["DocID"] = documentId;
            }
        }

        private void InvokeCirculationInImport(InvokeArgs invokeArgs, InvokeResult ir)
        {
            string documentId = _core.CirculationINImport(invokeArgs);
            if (!string.IsNullOrEmpty(documentId))
            {
                Log.Write("Result: docid = " + documentId, Log.LogType.Everything);
                ir.Result = true;
                ir["DocID"] = documentId;
            }
        }

        private void InvokeCirculationInImportFTS(InvokeArgs invokeArgs, InvokeResult ir)
        {
            string documentId = _core.CirculationINImportFTS(invokeArgs);
            if (!string.IsNullOrEmpty(documentId))
            {
                Log.Write("Result: docid = " + documentId, Log.LogType.Everything);
                ir.Result = true;
                ir["DocID"] = documentId;
            }
        }

        /// <summary>
        /// Builds the "key = value" list for the call log. Null or empty keys are skipped, and
        /// entries are comma-separated without a leading separator.
        /// </summary>
        private string GetArgumentListString(InvokeArgs invokeArgs)
        {
            StringBuilder sb = new StringBuilder();
            bool first = true;
            foreach(string key in invokeArgs.ArgList.Keys)
            {
                if (!string.IsNullOrEmpty(key))
                {
                    if (first)
                    {
                        first = false;
                    }
                    else
                    {
                        sb.Append(", ");
                    }
                    object value = invokeArgs[key];
                    sb.Append(key).Append(" = ").Append(GetArgumentListStringObject(value));
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Formats values recursively, wrapping each non-null value in brackets. For example, a Row
        /// with fields A = 1 and B = null gives "[A = [1], B = &lt;null&gt;]". A list of 1 and 2
        /// gives "[[1], [2]]", and a string is not an ICollection, so "x" gives "[x]".
        /// </summary>
        private string GetArgumentListStringObject(object obj)
        {
            if (obj == null)
            {
                return "<null>";
            }
            StringBuilder sb = new StringBuilder();
            bool first = true;
            sb.Append("[");
            // Row is tested before ICollection, so a Row is always printed by field name even if
            // it also acts as a collection.
            if (obj is Row)
            {
                foreach(FieldValue data in (obj as Row).Fields)
                {
                    if (first)
                    {
                        first = false;
                    }
                    else
                    {
                        sb.Append(", ");
                    }
                    sb.Append(data.FieldName).Append(" = ").Append(GetArgumentListStringObject(data.Value));
                }
            }
            else if (obj is ICollection)
            {
                foreach(object value in (obj as ICollection))
                {
                    if (first)
                    {
                        first = false;
                    }
                    else
                    {
                        sb.Append(", ");
                    }
                    sb.Append(GetArgumentListStringObject(value));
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

        #region Private fields

        /// <summary>
        /// Method names that device apps pass to InvokeMethod; a lookup needs an exact,
        /// case-sensitive match.
        /// </summary>
        private const string METHOD_GET_RECEIPTS = "ПолучитьКвитанции";
        private const string METHOD_REPORT_UTILISATION = "ОтчетОНанесении";
        private const string METHOD_UTILISATION_REPORT_STATE = "СтатусОтчетаОНанесении";
        private const string METHOD_RELEASE_TEMP_LINE = "УдалитьВременнуюСтроку";
        private const string METHOD_RELEASE_TEMP_LINS = "УдалитьВременныеСтроки";
        private const string METHOD_CLEAN_CIS_LIST_TAILS = "УдалитьКриптохвост";
        private const string METHOD_CLEAN_CIS_LIST_TAILS_BY_DATE = "УдалитьКриптохвостыПоДате";
        private const string METHOD_GET_CIS_LIST = "ПолучитьМарки";
        private const string METHOD_GET_SETTINGS = "ПолучитьНастройки";
        private const string METHOD_GET_REMAINS_DOC_LIST = "ПолучитьДокументыОписанияОстатков";
        private const string METHOD_CHECK_CONNECTION_ISMP = "ПроверитьСвязьИСМП";
        private const string METHOD_CHECK_CONNECTION_SUZ = "ПроверитьСвязьСУЗ";
        private const string METHOD_AGGREGATION = "Агрегировать";
        private const string METHOD_REMAINS_INFO_SEND = "СоздатьДокументОписанияОстатков";
        private const string METHOD_GET_DOC_STATUS = "ПолучитьСтатусДокумента";
        private const string METHOD_DISAGGREGATION = "Разагрегировать";
        private const string METHOD_REAGGREGATION = "Переагрегировать";
        private const string METHOD_REQUEST_CIS = "ЗаказатьМарки";
        private const string METHOD_CIRCULATION_IN = "ВвестиВОборот";
        private const string METHOD_REMAINS_CIRCULATION_IN = "ВвестиВОборотОстатки";
        private const string METHOD_CIRCULATION_IN_IMPORT = "ВвестиВОборотИмпорт";
        private const string METHOD_CIRCULATION_IN_IMPORT_FTS = "ВвестиВОборотИмпортФТС";
        private const string METHOD_CHECKSIGN = "ПроверитьПодпись";
        private const string METHOD_GET_CONNECTION_ID = "ПолучитьConnectionId";
        

        /// <summary>
        /// Keys written into InvokeResult: the list payload, the clean-tails count, and the error
        /// entry that InvokeMethod sets by default and removes on success.
        /// </summary>
        private const string GET_LIST_RESULT_LIST_NAME = "List";                   
        private const string CLEAN_TAILS_RESULT = "Cleaned";
        private const string ERROR_ARGUMENT_NAME = "Error";

        private const string DEMO_MESSAGE = "Модуль подключения к ГИС МТ не лицензирован! Работа с настоящим подключением к ГИС МТ невозможна.";

        /// <summary>
        /// Starts as the emulator core; only the Emulator setter replaces it.
        /// </summary>
        private IMarcyroniaConnectorCore _core = new MarcyroniaConnectorCoreTest();

        /// <summary>
        /// Handler table filled once by InitInvokeList. The dictionary object itself serves as the
        /// lock.
        /// </summary>
        private Dictionary<string, InvokeInfo> _invokeList = new Dictionary<string, InvokeInfo>();        
        /// <summary>
        /// Shared by InvokeMethod and CheckLicenseLimitations so that one call runs at a time.
        /// </summary>
        private object _lockInvoke = new object();
        private bool _enabled;
        private int _timeout;
        private TimeoutBehavaior timeoutBehavaior;
        #endregion

        // Joined from 018's settings copy of this connector: no text or result type of its own for the designer.
        public string GetDisplayTextForAction(InvokeMethodAction action) { return ""; }
        public Type GetResultType(InvokeMethodAction action) { return null; }
    }
}

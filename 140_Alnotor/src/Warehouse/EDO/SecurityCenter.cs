/*
 * Routes connection checks, certificate lookups, signing, sending and ticket requests to a plugin
 * chosen by the current EDO and crypto provider pair, and reports most outcomes as InvokeResult
 * entries. The static constructor creates the single instance, whose constructor loads the
 * predefined provider lists, and Init registers a broadcast receiver for plugin events.
 * SetProviders, called directly or through IsPluginInstalled and ConfigureProviders, stores the
 * pair that most methods read. In many methods a name containing "emulator" skips the plugin. Card
 * state arrives through StateChanged and is shared in static fields with WaitForOnlineState, whose
 * background waiter closes the current visual action when the awaited state arrives.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Net;
using System.Threading;
using CodeBetter.Json;
using System.Linq;
using Newtonsoft.Json;
using Alnotor.Warehouse.Compact.EDO;
using Alnotor.Warehouse.EDO.TaxPlugin;
using Alnotor.Licensing;
using Alnotor.Warehouse.Compact;
using Alnotor;
using Alnotor.Warehouse.Compact.EDO.MDLP;
using Android.Content;

namespace Alnotor.Warehouse.EDO
{

    /// <summary>
    /// Implements IStateListener so the single instance can be handed to StateBroadcastReciever in
    /// Init. Provider selection lives in instance fields, while online-state waiting lives in
    /// static fields shared by the static and instance methods.
    /// </summary>
    public class SecurityCenter : IStateListener
    {
        /// <summary>
        /// Static field initializers such as initDone = false run before this body, so the first
        /// use of the type creates the singleton through Instance and then runs Init.
        /// </summary>
        static SecurityCenter()
        {
            new HybridCollection();
            if (!initDone)
            {
                Instance.Init();
            }
        }

        /// <summary>
        /// Runs at most once: initDone is set before any other work, so a repeated or re-entrant
        /// call returns at once. Exceptions from the two probing calls at the end are swallowed so
        /// they cannot abort startup; registering the receiver is not covered by that catch.
        /// </summary>
        internal void Init()
        {
            if (initDone) return;
            initDone = true;
            Log.Write(LR.Get("Init securityCenter..."), Log.LogType.Message);
            if (instance == null)
                throw new Exception(LR.Get("Alarm! Alarm! The wolf took the hares!"));
            IntentFilter filter = new IntentFilter("com.alnotor.pluginEvent");
            // The receiver is given the singleton as its listener and is kept in a field for the
            // lifetime of the instance.
            reciever = new StateBroadcastReciever(instance);
            MainApp.Context.RegisterReceiver(reciever, filter);
            try
            {
                instance.IsCertificateOnline();
                instance.CheckConnection(null, null, null, null, null, false);
            }
            catch { }
        }


        private static void LoadEDOPackages()
        {
        }

        private static void SaveEdoPacakages()
        {
        }

        private static void Exchange()
        {
            while (true)
            {
                Thread.Sleep(10000);
            }
        }

        /// <summary>
        /// Lock object that serializes ConfigureProviders, including the runs that InstallPluginFor
        /// starts on background threads.
        /// </summary>
        object configurationInprocess = new object();
        /// <summary>
        /// Static so the static constructor can test it before any instance exists.
        /// </summary>
        static bool initDone = false;
        StateBroadcastReciever reciever;
        Dictionary<string, ServiceProvider> EDOProviders;
        Dictionary<string, ServiceProvider> CryptoProviders;
        static SecurityCenter instance;

        /// <summary>
        /// Names of the active pair, null until SetProviders stores them. Most plugin-facing
        /// methods call Contains on both names, so both must be set first; a name containing
        /// "emulator" in any letter case switches those methods to their emulated path.
        /// </summary>
        string currentEDOProvider;
        string currentCryptoProvider;

        /// <summary>
        /// A non-null onlineWaiter means a waiter thread is alive; it is created in
        /// waitForOnlineStateInternal and cleared by that thread after it wakes. waitingFor holds
        /// the code StateChanged must see to release it, eventThreadInterrupted tells the woken
        /// thread it was cancelled rather than satisfied, and currentState is the last code
        /// reported to StateChanged, 0 until the first report.
        /// </summary>
        static ManualResetEvent onlineWaiter;
        static eventType waitingFor;
        static bool eventThreadInterrupted = false;
        static int currentState;

        /// <summary>
        /// Private, so the only instance is the one Instance creates. Providers are keyed by their
        /// Id, so a later predefined provider with the same Id replaces an earlier one.
        /// </summary>
        private SecurityCenter()
        {
            EDOPlugins.Init();
            CryptoProviders = new Dictionary<string, ServiceProvider>();
            CryptoServiceProvider.GetPredefined().ForEach(delegate(ServiceProvider singleOne)
            {
                CryptoProviders[singleOne.Id] = singleOne;
            });
            EDOProviders = new Dictionary<string, ServiceProvider>();
            EDOServiceProvider.GetPredefined().ForEach(delegate(ServiceProvider singleOne)
            {
                EDOProviders[singleOne.Id] = singleOne;
            });
        }

        /// <summary>
        /// Creates the singleton lazily on first read. If the constructor throws, the exception is
        /// logged and null is returned; instance stays null, so the next read tries to create it
        /// again.
        /// </summary>
        public static SecurityCenter Instance
        {
            get
            {
                try
                {
                    if (instance == null)
                    {
                        instance = new SecurityCenter();
                    }
                    return instance;
                }
                catch (Exception ex)
                {
                    Log.Write("exception instancing SecurityCenter");
                    Log.Write(ex);
                    return null;
                }
            }
        }

        /// <summary>
        /// Asks the plugin's generic "checkConnection" method to verify the credentials. The
        /// arguments go as strings in fixed order: base64 certificate, pin, client id, user id,
        /// secret code, and isSB as "True" or "False". A null certificate returns null instead of a
        /// result object. A reply starting with "OK" is success. Any other reply is a failure whose
        /// message is the second "|"-separated segment, so "FAIL|wrong pin" gives "wrong pin"; a
        /// reply without "|" is used whole. An exception becomes "TypeName: message".
        /// </summary>
        public InvokeResult CheckConnection(CertificateInfo certificate, string pinCode, string clientId, string userId, string secreteCode, bool isSB)
        {
            InvokeResult result = new InvokeResult();
            string ret = string.Empty;
            if (certificate == null)
                return null;
            try
            {
                ret = EDOPlugins.GetPluginFor(currentEDOProvider, currentCryptoProvider).CallMethod("checkConnection", new string[] {
                    certificate.ToBase64(), pinCode, clientId, userId, secreteCode,isSB.ToString() });
                if (!ret.StartsWith("OK"))
                {
                    result.Result = false;
                    string[] segments = ret.Split(new string[] { "|" }, StringSplitOptions.None);
                    string message = segments.Length > 1 ? segments[1] : ret;
                    result.Add("Message", message);
                }
                else
                {
                    result.Result = true;
                    result.Add("Message", "OK");
                }

            }
            catch (Exception ex)
            {
                result.Result = false;
                result.Add("Message", string.Format("{0}: {1}", ex.GetType(), ex.Message));
            }

            return result;
        }

        /// <summary>
        /// Tells whether the given certificate is among those currently visible by comparing
        /// PublicKeyString with each listed certificate. Result true only means the lookup worked,
        /// and the answer is in "Online". Here only a crypto provider named exactly
        /// "crypto.emulator" uses the emulated provider, rather than the case-insensitive
        /// "emulator" test used elsewhere. A null cert returns null. On error, ProcessException
        /// sets Result false and no "Online" key is added.
        /// </summary>
        public InvokeResult IsCertificateOnline(CertificateInfo cert = null)
        {
            InvokeResult result = new InvokeResult();
            List<CertificateInfo> list = new List<CertificateInfo>();
            if (cert == null) return null;
            try
            {
                IList<CertificateInfo> foundList = null;
                if (currentCryptoProvider == "crypto.emulator")
                {
                    ISecurityProvider provider = new Emulator.EmulatedSecurityProvider();
                    foundList = provider.GetCertificates();
                }
                else
                    foundList = EDOPlugins.GetPluginFor(currentEDOProvider, currentCryptoProvider).GetCertificates(currentCryptoProvider);
                if (foundList != null && foundList.Count > 0)
                {
                    foreach (CertificateInfo rec in foundList)
                    {
                        if (rec.PublicKeyString == cert.PublicKeyString)
                        {
                            result.Add("Online", true);
                            result.Result = true;
                            return result;
                        }
                    }
                }
                result.Add("Online", false);
                result.Result = true;
                return result;
            }
            catch (Exception e)
            {
                ProcessException(result, e, LR.Get("Error getting the list of certificates"));
            }
            return result;
        }




        /// <summary>
        /// Lists each distinct DeviceSerial once, using the dictionary keys as a set: certificates
        /// with serials A, A, B give the two entries A and B. A certificate with a null
        /// DeviceSerial makes the dictionary indexer throw, and ProcessException reports that.
        /// </summary>
        public InvokeResult GetHardwareKeys()
        {
            InvokeResult iResult = new InvokeResult();
            List<CertificateInfo> list = new List<CertificateInfo>();
            Dictionary<string, int> grouped = new Dictionary<string, int>();
            try
            {
                ReadCertificates(list);
                list.ForEach(delegate(CertificateInfo rec)
                {
                    grouped[rec.DeviceSerial] = 1;
                });
                iResult.Add("Success", true);
                iResult.Add("List", new List<string>(grouped.Keys));
                iResult.Result = true;
            }
            catch (Exception ex)
            {
                ProcessException(iResult, ex, LR.Get("Error getting the list of certificates"));
            }
            return iResult;
        }

        /// <summary>
        /// Keeps only the certificates whose DeviceSerial equals keyName by ordinal comparison. If
        /// none match, "List" is empty and Result is still true.
        /// </summary>
        public InvokeResult GetKeyCertificates(string keyName)
        {
            InvokeResult iResult = new InvokeResult();
            List<CertificateInfo> list = new List<CertificateInfo>();
            List<CertificateInfo> filtered = new List<CertificateInfo>();
            try
            {
                ReadCertificates(list);
                list.ForEach(delegate(CertificateInfo rec)
                {
                    if (rec.DeviceSerial == keyName) filtered.Add(rec);
                });
                iResult.Add("Success", true);
                iResult.Add("List", filtered);
                iResult.Result = true;
            }
            catch (Exception ex)
            {
                ProcessException(iResult, ex, LR.Get("Error getting the list of certificates"));
            }

            return iResult;
        }

        /// <summary>
        /// Groups certificates by runs of equal DeviceSerial in read order, so a device's
        /// certificates are expected to be adjacent. Serials A, A, B give "Keys" [A, B] and a
        /// "List" where A holds two entries and B holds one. A serial that appears again after
        /// another serial starts a fresh list, which replaces its earlier group and is added to
        /// "Keys" a second time. "Keys" keeps the run order, which the dictionary does not promise.
        /// </summary>
        public InvokeResult GetAllCertificatesEx()
        {
            InvokeResult iResult = new InvokeResult();
            List<CertificateInfo> list = new List<CertificateInfo>();
            try
            {
                ReadCertificates(list);
                Dictionary<string, List<CertificateInfo>> grouped = new Dictionary<string, List<CertificateInfo>>();
                var keys = new List<string>();
                string key = "";
                foreach (var entry in list)
                {
                    if (key != entry.DeviceSerial)
                    {
                        key = entry.DeviceSerial;
                        grouped[key] = new List<CertificateInfo>();
                        keys.Add(key);
                    }
                    grouped[key].Add(entry);
                }

                iResult.Add("Success", true);
                iResult.Add("List", grouped);
                iResult.Add("Keys", keys);
                iResult.Result = true;
            }
            catch (Exception ex)
            {
                ProcessException(iResult, ex, LR.Get("Error getting the list of certificates"));
            }

            return iResult;
        }

        /// <summary>
        /// Returns the whole list from ReadCertificates; an empty list still gives Result true.
        /// </summary>
        public InvokeResult GetAllCertificates()
        {
            InvokeResult iResult = new InvokeResult();
            List<CertificateInfo> list = new List<CertificateInfo>();
            try
            {
                ReadCertificates(list);
                iResult.Add("Success", true);
                iResult.Add("List", list);
                iResult.Result = true;
            }
            catch (Exception ex)
            {
                ProcessException(iResult, ex, LR.Get("Error getting the list of certificates"));
            }
            return iResult;
        }

        /// <summary>
        /// Appends to the caller's list instead of returning a new one. The plugin is asked only
        /// when a crypto provider is set and neither name contains "emulator" in any case; a null
        /// crypto provider or an emulator name uses the emulated provider. A null or empty lookup
        /// leaves the list unchanged.
        /// </summary>
        private void ReadCertificates(List<CertificateInfo> ret)
        {
            IList<CertificateInfo> foundList = null;
            if (currentCryptoProvider != null && !currentCryptoProvider.Contains("emulator", StringComparison.OrdinalIgnoreCase) && !currentEDOProvider.Contains("emulator", StringComparison.OrdinalIgnoreCase))
            {
                foundList = EDOPlugins.GetPluginFor(currentEDOProvider, currentCryptoProvider).GetCertificates(currentCryptoProvider);
            }
            else
            {
                ISecurityProvider provider = new Emulator.EmulatedSecurityProvider();
                foundList = provider.GetCertificates();
            }
            if (foundList != null && foundList.Count > 0)
            {
                ret.AddRange(foundList);
            }
        }

        /// <summary>
        /// Returns a new list of the dictionary values, so callers cannot change the provider set
        /// through it. GetCryptoProviders does the same for crypto providers.
        /// </summary>
        public InvokeResult GetEdoProviders()
        {
            InvokeResult result = new InvokeResult();
            result.Result = true;
            result.Add("List", new List<ServiceProvider>(EDOProviders.Values));
            return result;
        }

        public InvokeResult GetCryptoProviders()
        {
            InvokeResult result = new InvokeResult();
            result.Result = true;
            result.Add("List", new List<ServiceProvider>(CryptoProviders.Values));
            return result;
        }

        /// <summary>
        /// Валидирует установку плагина в списке установленных
        /// </summary>
        public InvokeResult IsPluginInstalled(string edoProvider, string cryptoProvider)
        {
            InvokeResult result = new InvokeResult();
            try
            {
                // Result carries the boolean from EDOPlugins. A true answer also makes this pair
                // current through SetProviders, and that call's own result is ignored. An
                // exception gives Result false with an empty lead message.
                result.Result = EDOPlugins.IsPluginInstalled(edoProvider, cryptoProvider);
                if ((bool)result.Result)
                {
                    SetProviders(edoProvider, cryptoProvider);
                }
            }
            catch (Exception ex)
            {
                ProcessException(result, ex, string.Empty);
            }
            return result;
        }

        /// <summary>
        /// Counts running background configuration threads; each thread raises and lowers the count
        /// itself.
        /// </summary>
        int configurationProcessesCounter = 0;
        /// <summary>
        /// Устанавливает выбранный плагин
        /// </summary>
        public InvokeResult InstallPluginFor(string edoProvider, string cryptoProvider)
        {
            // Returns Result true at once. The real outcome is computed on a background thread
            // with showResult false and stored in the cached fields, where later
            // ConfigureProviders calls pick it up. Before starting the thread, it resets the
            // EDOPlugins ignore flag that ConfigureProviders checks and force-closes the current
            // visual action.
            if (configurationProcessesCounter == 0)
            {
                EDOPlugins.ResetIgnoreFlag();
                CloseVisualCaller();
                // The counter is raised inside the new thread, so it counts running threads, not
                // requests. Overlapping runs still queue on the lock in ConfigureProviders.
                Thread th = new Thread(() =>
                {
                    Interlocked.Increment(ref configurationProcessesCounter);
                    ConfigureProviders(edoProvider, cryptoProvider, false);
                    Interlocked.Decrement(ref configurationProcessesCounter);
                });
                th.IsBackground = true;
                th.Start();
            }
            InvokeResult result = new InvokeResult();
            result.Result = true;
            return result;
        }
        /// <summary>
        /// These three fields remember the first successful ConfigureProviders run, and later calls
        /// return them instead of checking again.
        /// </summary>
        bool providersConfigured = false;
        bool cachedLicenceError;
        bool cachedResult;
        /// <summary>
        /// Holds configurationInprocess throughout, so concurrent callers run one at a time. Null
        /// or empty names throw ArgumentException out of the method rather than into the result.
        /// Once providersConfigured is set, or while EDOPlugins reports its ignore flag, the cached
        /// LicenseError and Result are returned without contacting plugins; if the flag is set
        /// before any successful run, both cached values are still false. Only a successful
        /// CheckProviders sets providersConfigured, so a failed check or an exception is tried
        /// again on the next call.
        /// </summary>
        public InvokeResult ConfigureProviders(string edoProvider, string cryptoProvider, bool showResult = true)
        {
            lock (configurationInprocess)
            {
                if (string.IsNullOrEmpty(edoProvider) || string.IsNullOrEmpty(cryptoProvider))
                {
                    throw new ArgumentException(string.Format(LR.Get("the provider cannot be empty. Transmitted: {0}, {1}"), edoProvider, cryptoProvider));
                }
                InvokeResult result = new InvokeResult();
                if (providersConfigured || EDOPlugins.GetIgnorationFlag())
                {
                    Log.LogCat("configuration already done", "EDOTAXXCOM");
                    result.Add("LicenseError", cachedLicenceError);
                    result.Result = cachedResult;
                    return result;
                }
                try
                {
                    bool success = EDOPlugins.Instance.CheckProviders(edoProvider, cryptoProvider, showResult);

                    if (success)
                    {
                        result = SetProviders(edoProvider, cryptoProvider);
                        // The Document is built only to give checkLicence a type name. It gets
                        // "Заказ" when the active session's type name does not start with "МДЛП",
                        // that same name when it does, and "МДЛПОбратныйАкцепт" when reading the
                        // active session throws. If assigning the МДЛП name itself throws, the
                        // name is left unset.
                        Document doc = new Document();
                        try
                        {
                            if (!ActionSession.ActiveSession.DocumentType.Name.StartsWith("МДЛП"))
                                doc.DocumentTypeName = "Заказ";
                            else
                            {
                                try
                                {
                                    doc.DocumentTypeName = ActionSession.ActiveSession.DocumentType.Name;
                                }
                                catch
                                {
                                }

                            }
                        }
                        catch
                        {
                            doc.DocumentTypeName = "МДЛПОбратныйАкцепт";
                        }
                        // A missing license does not fail configuration. Result stays as
                        // SetProviders returned it, and LicenseError true with a message tells the
                        // caller that signing will be refused. Both values are cached before
                        // providersConfigured is set.
                        if (!checkLicence(doc))
                        {
                            result.Add("LicenseError", true);
                            result.Add("Message", LR.Get("You will not be able to sign documents using EDO, since you do not have a license for the document signing option."));
                        }
                        else
                            result.Add("LicenseError", false);
                        cachedLicenceError = result.GetBoolean("LicenseError");
                        cachedResult = (bool)result.Result;
                        providersConfigured = true;
                    }


                }
                catch (Exception ex)
                {
                    ProcessException(result, ex, LR.Get("Provider installation error"));
                }
                return result;
            }
        }

        /// <summary>
        /// Force-closes the current action if it is a VisualAction and does nothing otherwise. It
        /// is static so the waiter thread and the static wait methods can call it.
        /// </summary>
        private static void CloseVisualCaller()
        {
            Log.LogCat("closing caller", "STATERECIEVER-SC-V-C");
            (ActionsApplication.Current.CurrentAction as VisualAction)?.ForseClose();
        }

        /// <summary>
        /// Устанавливает выбранный плагин
        /// </summary>
        public InvokeResult SetProviders(string edoProvider, string cryptoProvider)
        {
            InvokeResult result = new InvokeResult();
            try
            {
                // Null arguments keep the stored names, so either side can be changed alone. The
                // plugin is told about the pair only for non-emulator names; for emulator names,
                // storing the names is all this method does. The names are stored first, so they
                // stay changed even when the plugin call then fails.
                if (edoProvider != null)
                    currentEDOProvider = edoProvider;
                if (cryptoProvider != null)
                    currentCryptoProvider = cryptoProvider;
                if (currentCryptoProvider != null && !currentCryptoProvider.Contains("emulator", StringComparison.OrdinalIgnoreCase) && !currentEDOProvider.Contains("emulator", StringComparison.OrdinalIgnoreCase))
                {
                    EDOPlugins.GetPluginFor(currentEDOProvider, currentCryptoProvider).SetProviders(edoProvider, cryptoProvider);
                    result.Result = true;
                }
                else
                    result.Result = true;
            }
            catch (Exception ex)
            {
                result.Result = false;
                ProcessException(result, ex, LR.Get("Provider installation error"));
            }
            return result;
        }

        public InvokeResult GetUsers(CertificateInfo certificate, string clientId, string userId, string secreteCode, string pinString)
        {
            InvokeResult result = new InvokeResult();
            // The table must be known both to Environment.Tables and to TableStorage. If either
            // lookup fails, the result is Result false with a message, and the plugin is never
            // called.
            if (Environment.Tables.FindByName("КонтрагентыМДЛП") == null)
            {
                result.Result = false;
                result.Add("Message", LR.Get("The \"Counterparty of the NLP\" table was not found."));
                return result;
            }
            DocumentTable table = TableStorage.GetTable("КонтрагентыМДЛП");
            if (table == null)
            {
                result.Result = false;
                result.Add("Message", LR.Get("The \"Counterparty of the NLP\" table was not found."));
                return result;
            }

            try
            {
                // With emulator names this block is skipped, and the method ends with Result false
                // and no message.
                if (!currentCryptoProvider.Contains("emulator", StringComparison.OrdinalIgnoreCase) && !currentEDOProvider.Contains("emulator", StringComparison.OrdinalIgnoreCase))
                {
                    // The plugin returns partner XML for the certificate, with credentials passed
                    // as client id, user id and secret code in that order. An empty reply, or a
                    // collection that parses to no partners, gives Result false and leaves the
                    // table untouched. A reply starting with "FAIL" becomes an exception carrying
                    // its second "|" segment, or the whole reply if there is none, and
                    // ProcessException reports it.
                    string ret = EDOPlugins.GetPluginFor(currentEDOProvider, currentCryptoProvider).GetUsersXml(certificate, new string[] { clientId, userId, secreteCode }, pinString);
                    if (string.IsNullOrEmpty(ret))
                    {
                        result.Result = false;
                        return result;
                    }
                    else
                    {
                        MDLPPartnerInfoCollection users;
                        if (ret.StartsWith("FAIL"))
                        {
                            string[] segments = ret.Split(new string[] { "|" }, StringSplitOptions.None);
                            if (segments.Length > 1)
                                throw new Exception(segments[1]);
                            else
                                throw new Exception(segments[0]);
                        }
                        else
                        {
                            users = new MDLPPartnerInfoCollection(ret);
                        }
                        if (users.Count == 0)
                        {
                            result.Result = false;
                            return result;
                        }
                        // Rows are replaced only after a non-empty collection was parsed, so a
                        // failed or empty download keeps the previous contents. Each partner
                        // becomes one row with Ид, Имя, Пользователь, ИНН and Адрес, and Persist
                        // stores the table.
                        table.rows.Clear();
                        foreach (MDLPPartnerInfo user in users)
                        {
                            Row row = new Row();
                            row.Fields["Ид"] = user.Id;
                            row.Fields["Имя"] = user.Name;
                            row.Fields["Пользователь"] = user.IsUser;
                            row.Fields["ИНН"] = user.INN;
                            row.Fields["Адрес"] = user.Adress;
                            table.Rows.Add(row);
                        }
                        table.Persist();
                        result.Result = true;
                        return result;
                    }
                }
            }
            catch (WebException)
            {
                // A network error gives Result false with no message, unlike other exceptions.
                result.Result = false;
            }
            catch (Exception ex)
            {
                ProcessException(result, ex, LR.Get("Error getting the list of users:"));
            }
            result.Result = false;
            return result;
        }

        public InvokeResult CreateContainer(Document document)
        {
            InvokeResult result = new InvokeResult();
            try
            {
                // There is no emulator shortcut here, so a plugin for the current pair is always
                // asked.
                IFileContainer container = EDOPlugins.GetPluginFor(currentEDOProvider, currentCryptoProvider).CreateContainer(document);
                result.Result = true;
                result.Add("Container", container);
            }
            catch (Exception ex)
            {
                ProcessException(result, ex, LR.Get("Container creation error"));
            }
            return result;
        }

        /// <summary>
        /// The license is checked against the Document held by a TaxComEDOFileContainer or
        /// MDLPFileContainer; any other container type passes null. A missing license returns
        /// processNoLicence(true) before signing. With emulator names no signature is applied, but
        /// the container is still marked signed. The pin goes through stringToBytes, so the default
        /// empty pin becomes an empty byte array.
        /// </summary>
        public InvokeResult SignContainer(IFileContainer container, CertificateInfo certificate, string pincode = "")
        {
            InvokeResult result = new InvokeResult();
            try
            {
                Document doc = null;
                if (container is TaxComEDOFileContainer thiscont)
                {
                    doc = thiscont.Document;
                }
                if (container is MDLPFileContainer thismd)
                {
                    doc = thismd.Document;
                }
                if (!checkLicence(doc))
                    return processNoLicence(true);
                if (!currentCryptoProvider.Contains("emulator", StringComparison.OrdinalIgnoreCase) && !currentEDOProvider.Contains("emulator", StringComparison.OrdinalIgnoreCase))
                    EDOPlugins.GetPluginFor(currentEDOProvider, currentCryptoProvider).ApplySignature(container, certificate, stringToBytes(pincode));
                result.Add("LicenseError", false);
                result.Result = true;
                // Marking runs after Result is set; if it throws, ProcessException sets Result
                // back to false.
                container.MarkDocAsSigned();
            }
            catch (Exception ex)
            {
                ProcessException(result, ex, LR.Get("Container signing error."));
            }
            return result;
        }

        /// <summary>
        /// Builds "Message" from extraMessage, CRLF and a space, the exception message, a space and
        /// CRLF, then the first inner exception's message only. For example, "Container creation
        /// error" with message "timeout" and no inner exception gives "Container creation error\r\n
        /// timeout \r\n". "PluginOK" is false only for PluginNotInstalledException, so callers can
        /// tell a missing plugin from other failures. The exception itself is stored under
        /// "Exception" and logged along with the lead message.
        /// </summary>
        private static void ProcessException(InvokeResult result, Exception ex, string extraMessage)
        {
            string innerMessage = ex.InnerException == null ? "" : ex.InnerException.Message;
            result.Result = false;
            result.Add("Exception", ex);
            result.Add("Message", extraMessage + "\r\n " + ex.Message + " \r\n" + innerMessage);
            if (ex is PluginNotInstalledException)
            {
                result.Add("PluginOK", false);
            }
            else
                result.Add("PluginOK", true);
            Log.Write(extraMessage, Log.LogType.Error);
            Log.Write(ex);
        }

        /// <summary>
        /// Sends a container loaded from a stored path using the pair passed in, not the current
        /// pair, and reports only true or false. A null certificate or an empty pin fails before
        /// any container is built. Every exception, network errors included, is logged and returns
        /// false. The container is marked sent only after a send that did not throw, or when either
        /// name is an emulator.
        /// </summary>
        internal bool SendDocumentFiles(string containerPath, CertificateInfo certificate, string pin, string securityProvider, string edoProvider)
        {
            try
            {
                if (certificate == null)
                {
                    throw new Exception(LR.Get("The saved certificate is not available"));
                }
                else if (string.IsNullOrEmpty(pin))
                {
                    throw new Exception(LR.Get("Pin is not available"));
                }
                IFileContainer container = new TaxComEDOFileContainer(containerPath, true);
                if (!edoProvider.Contains("emulator", StringComparison.OrdinalIgnoreCase) && !securityProvider.Contains("emulator", StringComparison.OrdinalIgnoreCase))
                    EDOPlugins.GetPluginFor(edoProvider, securityProvider).SendContainer(container, certificate, stringToBytes(pin));
                container.MarkDocAsSent();
                Log.Write("document sent from delayed sender");
                return true;
            }
            catch (Exception ex)
            {
                Log.Write("error sending document");
                Log.Write(ex);
                return false;
            }
        }

        /// <summary>
        /// Rebuilds a TaxComEDOFileContainer from the document and falls back to the certificate
        /// saved in it. Any failure is logged as delayed and returns false, and MarkDocAsSent runs
        /// only when nothing before it threw.
        /// </summary>
        internal bool SendDocumentAgain(Document document, CertificateInfo certificate, string pin, string securityProvider, string edoProvider)
        {
            try
            {
                TaxComEDOFileContainer container = new TaxComEDOFileContainer(document, true);
                if (certificate == null)
                {
                    certificate = container.ReadCertificate();
                }
                if (certificate == null)
                {
                    throw new Exception(LR.Get("The saved certificate is not available"));
                }
                if (!currentCryptoProvider.Contains("emulator", StringComparison.OrdinalIgnoreCase) && !currentEDOProvider.Contains("emulator", StringComparison.OrdinalIgnoreCase))
                    EDOPlugins.GetPluginFor(edoProvider, securityProvider).SendContainer(container, certificate, stringToBytes(pin));
                container.MarkDocAsSent();
                Log.Write("document sent from delayed sender");
                return true;
            }
            catch (WebException wex)
            {
                Log.Write("document delayed");
                Log.Write(wex);
                return false;
            }
            catch (Exception ex)
            {
                Log.Write("document delayed");
                Log.Write(ex);
                return false;
            }
        }

        /// <summary>
        /// Sends the document now and, on failure, schedules an EdoSendJob with the same document,
        /// certificate, pin and current pair. The two МДЛП acceptance types reuse the container in
        /// the document's "Container" field, or create one through the plugin when that field is
        /// null; every other type gets a TaxComEDOFileContainer. A certificate missing from the
        /// call is read from the container. A successful send reports "SENT" and stores the
        /// returned id as "OutDocId".
        /// </summary>
        public InvokeResult SendDocument(Document document, CertificateInfo certificate, string pincode)
        {
            InvokeResult result = new InvokeResult();
            bool emulated = false;
            try
            {
                IFileContainer container;
                if (CheckDocumentTypeNameForMDLP(document))
                {
                    container = (MDLPFileContainer)document.GetField("Container");
                    if (container == null)
                    {//fallback
                        container = EDOPlugins.GetPluginFor(currentEDOProvider, currentCryptoProvider).CreateContainer(document);
                    }
                }
                else
                {
                    container = new TaxComEDOFileContainer(document, true);
                }

                if (certificate == null)
                {
                    certificate = container.ReadCertificate();
                }
                if (certificate == null)
                {
                    throw new Exception(LR.Get("The saved certificate is not available"));
                }
                if (!currentCryptoProvider.Contains("emulator", StringComparison.OrdinalIgnoreCase) && !currentEDOProvider.Contains("emulator", StringComparison.OrdinalIgnoreCase))
                {
                    string guid = EDOPlugins.GetPluginFor(currentEDOProvider, currentCryptoProvider).SendContainer(container, certificate, stringToBytes(pincode));
                    result.Result = true;
                    result.Add("ActionTaken", "SENT");
                    result.Add("OutDocId", guid);
                    Log.Write("document sent immidiatley");
                    if (emulated)
                    {
                        Thread.Sleep(2020);//Обязательно подождать время ответа эмулятора
                        MDLPFileContainer casted = container as MDLPFileContainer;
                        CheckTicket(guid, certificate, casted.ClientId, casted.UserId, casted.SecreteCode, pincode);
                    }
                }
            }
            catch (WebException wex)
            {
                result.Add("ActionTaken", "DELAYED");
                Log.Write("document delayed");
                Log.Write(wex);
                EdoSendJob.StartDelayedTask(EdoSendJob.CreateIntentBlank(document, certificate, pincode, currentCryptoProvider, currentEDOProvider));
            }
            catch (Exception ex)
            {
                // Any other error, including a missing certificate, waits one second and then
                // schedules the job. If StartDelayedTask returns true, the result reports "SENT";
                // if it returns false, Result is false with "DELAYED".
                Log.LogCat(string.Format("{0}: {1}", ex.GetType(), ex.Message), "ALNOTORPLATFORM");
                Thread.Sleep(1000);
                if (EdoSendJob.StartDelayedTask(EdoSendJob.CreateIntentBlank(document, certificate, pincode, currentCryptoProvider, currentEDOProvider)))
                {
                    result.Result = true;
                    result.Add("ActionTaken", "SENT");
                    Log.Write("document sent earlier");
                    return result;
                }
                result.Result = false;
                result.Add("ActionTaken", "DELAYED");
                Log.Write("document delayed");
            }
            return result;
        }

        /// <summary>
        /// Only these two exact type names count as МДЛП here, whereas ConfigureProviders tests for
        /// a "МДЛП" prefix.
        /// </summary>
        private bool CheckDocumentTypeNameForMDLP(Document document)
        {
            string name = document.DocumentTypeName;
            return name == "МДЛПОбратныйАкцепт" || name == "МДЛППрямойАкцепт";
        }

        /// <summary>
        /// Does nothing for emulator names. Errors, including a provider pair that was never set,
        /// are only logged.
        /// </summary>
        public void SetIsTestStand(bool value)
        {
            try
            {
                if (!currentCryptoProvider.Contains("emulator", StringComparison.OrdinalIgnoreCase) && !currentEDOProvider.Contains("emulator", StringComparison.OrdinalIgnoreCase))
                    EDOPlugins.GetPluginFor(currentEDOProvider, currentCryptoProvider).SetIsTestStand(value);
            }
            catch (Exception ex)
            {
                Log.Write("error setting stand state", ex);
            }
        }

        public InvokeResult GetIsTestStand()
        {
            InvokeResult result = new InvokeResult();
            try
            {
                // Emulator names report "IsTestStand" true without asking a plugin.
                if (!currentCryptoProvider.Contains("emulator", StringComparison.OrdinalIgnoreCase) && !currentEDOProvider.Contains("emulator", StringComparison.OrdinalIgnoreCase))
                {
                    bool value = EDOPlugins.GetPluginFor(currentEDOProvider, currentCryptoProvider).GetIsTestStand();
                    result.Add("IsTestStand", value);
                }
                else
                    result.Add("IsTestStand", true);
                result.Result = true;
            }
            catch (Exception ex)
            {
                ProcessException(result, ex, "error getting stand state");
                result.Result = false;
            }

            return result;
        }

        public InvokeResult GetEdoState(string OutDocId)
        {
            InvokeResult result = new InvokeResult();
            // The feedback processor must be an MDLPFeedbackProcessor, or this cast throws out of
            // the method. An unknown id, or a null document map, gives Result false with State
            // "NULL".
            var proc = (MDLPFeedbackProcessor)EDOFeedbackProcessor.Instance;
            MDLPDocumentsStorage storage = proc.DocumentsById;
            if (storage.Documents == null || storage.Documents.ContainsKey(OutDocId) == false)
            {
                result.Result = false;
                result.Add("State", "NULL");
                return result;
            }
            result.Add("State", storage.Documents[OutDocId].State);
            result.Add("StateDescr", storage.Documents[OutDocId].StateDescr);
            if (storage.Documents[OutDocId].Items != null)
            {
                // "Items" gets one row per item. "ItemsStates" adds a state each time it differs
                // from the previous item's state, one per line, so items in states A, A, B, A give
                // "A\nB\nA\n". It records changes along the item sequence, not a set of distinct
                // states.
                RowCollection rows = new RowCollection();
                string curState = "";
                string status = "";
                foreach (var item in storage.Documents[OutDocId].Items)
                {
                    Row row = new Row();
                    row["ID"] = item.Key;
                    row["State"] = item.Value.State;
                    rows.Add(row);
                    if (curState != item.Value.State)
                    {
                        curState = item.Value.State;
                        status = status + curState + "\n";
                    }
                }
                result.Add("ItemsStates", status);
                result.Add("Items", rows);
            }
            else
            {
                result.Add("ItemsStates", "");
                result.Add("Items", new RowCollection());
            }
            result.Add("StateObject", storage.Documents[OutDocId].StateObject);
            result.Result = true;
            return result;
        }

        /// <summary>
        /// Fetches the plugin's ticket XML for a sent document and passes it to
        /// EDOFeedbackProcessor. The pin is UTF-8 encoded, or null when empty, and credentials go
        /// as client id, user id and secret code. With emulator names, or an empty reply, Result is
        /// left as it was when the result was created.
        /// </summary>
        public InvokeResult CheckTicket(string outDocId, CertificateInfo certificate, string clientId, string userId, string secreteCode, string pincode)
        {
            InvokeResult result = new InvokeResult();
            try
            {
                if (!currentCryptoProvider.Contains("emulator", StringComparison.OrdinalIgnoreCase) && !currentEDOProvider.Contains("emulator", StringComparison.OrdinalIgnoreCase))
                {
                    byte[] pin = null;
                    if (!string.IsNullOrEmpty(pincode))
                    {
                        pin = Encoding.UTF8.GetBytes(pincode);
                    }
                    string ret = EDOPlugins.GetPluginFor(currentEDOProvider, currentCryptoProvider).GetTicketXml(outDocId, certificate, pin, new string[] { clientId, userId, secreteCode });
                    if (!string.IsNullOrEmpty(ret))
                    {
                        // Only replies shorter than 100 characters are tested as a
                        // missing-document answer. There, a "ERROR:no protocol:" prefix or any
                        // "404" records the document as not found through SetNoDocumentFeedback
                        // and returns Result false. A short reply like "HTTP 404" takes this
                        // branch, while a 300-character XML containing "404" is processed as
                        // normal feedback.
                        if (ret.Length < 100)
                        {
                            if ((ret.StartsWith("ERROR:no protocol:") || ret.Contains("404")))
                            {
                                Log.LogCat("got 404:" + ret, "404");
                                result.Result = false;
                                EDOFeedbackProcessor.Instance.SetNoDocumentFeedback(outDocId, ret);
                                return result;

                            }

                        }

                        result.Result = true;
                        EDOFeedbackProcessor.Instance.ProcessDocumentFeedback(outDocId, ret);
                    }
                }
            }
            catch (WebException)
            {
                result.Result = false;
            }
            catch (Exception ex)
            {
                ProcessException(result, ex, "error getting ticket");
            }
            return result;
        }

        /// <summary>
        /// Builds the failure returned when licensing refuses, with Result false and LicenseError
        /// true in both cases. whenSign picks the wording: a refused signature or a general
        /// warning.
        /// </summary>
        private InvokeResult processNoLicence(bool whenSign)
        {
            InvokeResult result = new InvokeResult();
            result.Result = false;
            result.Add("LicenseError", true);
            if (whenSign)
                result.Add("Message", LR.Get("The document cannot be signed using the EDI, as you do not have a license for the document signing option."));
            else
                result.Add("Message", LR.Get("You will not be able to sign the documents because you do not have a license for the document signing option."));

            Log.Write(LR.GetLog("error " + result.GetString("Message")), Log.LogType.Error);
            return result;
        }

        /// <summary>
        /// Demo applications, and documents that DocExtension.isUnLicensed accepts, pass without a
        /// license lookup. Otherwise a licensed device must be found for the "edoEnabled" option
        /// and the document's type. A lookup exception whose message contains one of four known
        /// fragments means no license and returns false. Any other exception is rethrown for the
        /// caller's catch to report.
        /// </summary>
        private bool checkLicence(Document doc)
        {
            if (MainApp.CurrentApp.IsDemo)
            {
                Log.LogCat("Application is Demo", "LICENCE");
                return true;
            }

            if (DocExtension.isUnLicensed(doc))
            {
                Log.LogCat("document is unlicensed (<=3 lines, no boxes)", "LICENCE");
                return true;
            }

            Log.LogCat("Non-demo Application", "LICENCE");
            try
            {
                return LicenseManager.FindLicensedDevice(null, "edoEnabled", doc.DocumentType) != null;
            }
            catch (Exception ex)
            {
                if (ex.Message.Contains("но опция 'edoEnabled' не разрешена"))
                {
                    return false;
                }
                else if (ex.Message.Contains("подтверждена, но тип документа"))
                {
                    return false;
                }
                else if (ex.Message.Contains("Не найдено ни одного файла лицензий"))
                {
                    return false;
                }
                else if (ex.Message.Contains("предназначена для другой конфигурации"))
                {
                    return false;
                }
                else
                    throw;
            }
        }

        /// <summary>
        /// Only sends container which must be formed already and point to a valid path
        /// </summary>
        public InvokeResult SendContainer(IFileContainer container, CertificateInfo certificate, string pincode)
        {
            InvokeResult result = new InvokeResult();
            try
            {
                // The certificate falls back to the one saved in the container. Unlike
                // SendDocument, nothing is scheduled on failure: a network error only reports
                // "DELAYED" and leaves Result as it was when the result was created, and other
                // errors go through ProcessException. Emulator names skip the plugin but still
                // mark the container sent.
                if (certificate == null)
                {
                    certificate = container.ReadCertificate();
                }
                if (certificate == null)
                {
                    throw new Exception(LR.Get("The saved certificate is not available"));
                }
                if (!currentCryptoProvider.Contains("emulator", StringComparison.OrdinalIgnoreCase) && !currentEDOProvider.Contains("emulator", StringComparison.OrdinalIgnoreCase))
                    EDOPlugins.GetPluginFor(currentEDOProvider, currentCryptoProvider).SendContainer(container, certificate, stringToBytes(pincode));
                result.Result = true;
                result.Add("ActionTaken", "SENT");
                container.MarkDocAsSent();
                Log.Write("document sent");
            }
            catch (WebException wex)
            {
                result.Add("ActionTaken", "DELAYED");
                Log.Write("document delayed");
                Log.Write(wex);
            }
            catch (Exception ex)
            {
                ProcessException(result, ex, "error sending container");
            }
            return result;
        }

        /// <summary>
        /// Releases the active waiter without letting it close the visual action. The flag is set
        /// before Set, so the woken thread sees it and then clears it. "Interrupted" tells whether
        /// a waiter existed.
        /// </summary>
        public static InvokeResult CancelEventWaiting()
        {
            InvokeResult result = new InvokeResult();
            result.Result = true;
            try
            {
                Log.LogCat("interruption called", "STATERECIEVER-SC-V-I");
                if (onlineWaiter != null)
                {
                    Log.LogCat("got online waiter, setting", "STATERECIEVER-SC-V-I");
                    eventThreadInterrupted = true;
                    onlineWaiter.Set();
                    result.Add("Interrupted", true);
                }
                else
                {
                    Log.LogCat("no online waiter; leaving", "STATERECIEVER-SC-V-I");
                    result.Add("Interrupted", false);
                }

            }
            catch (Exception ex)
            {
                ProcessException(result, ex, "");
            }
            return result;
        }

        /// <summary>
        /// Serializes WaitForOnlineState calls, which check and create onlineWaiter.
        /// </summary>
        static object syncRoot = new object();
        /// <summary>
        /// Never blocks waiting for the card: it either finds the state already reached or starts a
        /// background waiter, then returns. While a waiter is alive, it skips both steps and only
        /// reports currentState. When no ready result came back, the returned result has Result
        /// true and currentState under both "OnlineState" and "onlineState". When the state was
        /// already reached, Result true comes back without those keys. StartEmulatorLoopIfNeeded
        /// runs before each new wait.
        /// </summary>
        public static InvokeResult WaitForOnlineState(bool waitForCertificates)
        {
            lock (syncRoot)
            {
                InvokeResult result = null;
                if (onlineWaiter == null)
                {
                    Instance.StartEmulatorLoopIfNeeded();
                    Log.LogCat($"Wait for online state enter, param = {waitForCertificates}, current state = {currentState}", "STATERECIEVER-SC-V");
                    result = waitForOnlineStateInternal(waitForCertificates);
                }
                if (result == null)
                {

                    result = new InvokeResult();
                    result.Result = true;
                    result.Add("OnlineState", currentState);
                    result.Add("onlineState", currentState);
                }

                return result;
            }
        }

        public static InvokeResult waitForOnlineStateInternal(bool waitForCertificates)
        {
            // With waitForCertificates true, only code 4 (enumerationEnded) counts as done.
            // Otherwise a current code of 1 or 4 counts, but the wait targets only 1. A state that
            // is already reached closes the visual caller and returns Result true at once;
            // otherwise waitingFor is set and null is returned.
            if (waitForCertificates)
            {
                Log.LogCat("Waiting for certificates", "STATERECIEVER-SC-V");
                if (currentState == 4)
                {
                    Log.LogCat("enumeration already done", "STATERECIEVER-SC-V");
                    CloseVisualCaller();
                    return new InvokeResult { Result = true };
                }
                else
                {
                    Log.LogCat("setting waitfor to enumeration ended", "STATERECIEVER-SC-V");
                    waitingFor = eventType.enumerationEnded;
                }
            }
            else
            {
                Log.LogCat("Waiting for online only", "STATERECIEVER-SC-V");
                if (currentState == 1 || currentState == 4)
                {
                    Log.LogCat($"current state was {currentState}, closing", "STATERECIEVER-SC-V");
                    CloseVisualCaller();
                    return new InvokeResult { Result = true };
                }
                else
                {
                    Log.LogCat("setting waitfor to online event", "STATERECIEVER-SC-V");
                    waitingFor = eventType.cardOnline;
                }
            }
            // If a waiter already exists, only waitingFor changes, and the running thread is then
            // released by the new target.
            if (onlineWaiter == null)
            {
                Log.LogCat("online waiter null; creating new", "STATERECIEVER-SC-V");
                // The event starts unsignalled, and the thread blocks until StateChanged or
                // CancelEventWaiting calls Set. It then closes the visual caller unless it was
                // cancelled, and finally clears onlineWaiter so the next WaitForOnlineState can
                // start a new wait. As a background thread, it does not keep the process alive.
                onlineWaiter = new ManualResetEvent(false);

                Thread thr = new Thread(() =>
                {
                    Log.LogCat("Waiter thread started", "STATERECIEVER-SC-V");
                    onlineWaiter.WaitOne();
                    Log.LogCat("Waiter triggered", "STATERECIEVER-SC-V");
                    if (!eventThreadInterrupted)
                    {
                        Log.LogCat("not interupted; closing caller", "STATERECIEVER-SC-V");
                        CloseVisualCaller();
                    }
                    else
                    {
                        Log.LogCat("interrupted; resetting interrupted flag", "STATERECIEVER-SC-V");
                        eventThreadInterrupted = false;
                    }
                    Log.LogCat("setting onlineWaiter to null", "STATERECIEVER-SC-V");
                    onlineWaiter = null;

                });
                Log.LogCat("starting waiter thread", "STATERECIEVER-SC-V");
                thr.IsBackground = true;
                thr.Start();

            }
            return null;
        }

        /// <summary>
        /// The generic "startemulator" method is sent to the plugin only when neither name contains
        /// "emulator"; with emulator names nothing is called.
        /// </summary>
        private void StartEmulatorLoopIfNeeded()
        {
            if (!currentCryptoProvider.Contains("emulator", StringComparison.OrdinalIgnoreCase) && !currentEDOProvider.Contains("emulator", StringComparison.OrdinalIgnoreCase))
            {
                EDOPlugins.GetPluginFor(currentEDOProvider, currentCryptoProvider).CallMethod("startemulator", null);
            }
        }

        /// <summary>
        /// Reports the last code without waiting; both key spellings hold the same value.
        /// </summary>
        public static InvokeResult GetOnlineState()
        {
            InvokeResult result = new InvokeResult();
            result.Result = true;
            result.Add("OnlineState", currentState);
            result.Add("onlineState", currentState);
            return result;
        }
        /// <summary>
        /// Pins for signing and sending use Encoding.Default, while CheckTicket uses UTF-8. A null
        /// pin makes GetBytes throw ArgumentNullException, which the calling method's catch
        /// handles.
        /// </summary>
        byte[] stringToBytes(string pincode)
        {
            return Encoding.Default.GetBytes(pincode);
        }
        /// <summary>
        /// Values match the integer codes passed to StateChanged and stored in currentState, so the
        /// numeric checks against 1 and 4 in waitForOnlineStateInternal mean cardOnline and
        /// enumerationEnded. No member uses 2.
        /// </summary>
        private enum eventType
        {
            cardOffline = 0,
            cardOnline = 1,
            certificateAdded = 3,
            enumerationEnded = 4
        }
        /// <summary>
        /// Records a code only when it differs from currentState, so repeats are logged and
        /// ignored. A waiter is released only when the new code equals waitingFor exactly. While
        /// waiting for cardOnline (1), a jump from 0 straight to enumerationEnded (4) updates
        /// currentState but leaves the waiter blocked. The waiter is not cleared here; its own
        /// thread does that.
        /// </summary>
        public void StateChanged(int eventCode, object data)
        {
            Log.LogCat($"state changed to {eventCode}. Current was {currentState}", "STATERECIEVER-SC");
            if (currentState != eventCode)
            {
                currentState = eventCode;
                if (onlineWaiter != null)
                {
                    Log.LogCat($"got waiter, waiting for {waitingFor} ({(int)waitingFor})", "STATERECIEVER-SC");
                    if (eventCode == (int)waitingFor)
                    {
                        Log.LogCat("firing waiter", "STATERECIEVER-SC");
                        onlineWaiter.Set();
                    }
                }
                else
                    Log.LogCat("no online waiter", "STATERECIEVER-SC");
            }
            else
            {
                Log.LogCat("no action", "STATERECIEVER-SC");
            }
        }
    }
}

/*
 * Exposes a bound Android plugin service as the app's document-flow and security provider, turning
 * each operation into a named string call on the remote binder interface. The binding callbacks
 * store the remote interface and signal a shared event; nearly every operation first blocks on
 * that event, then checks the interface for null, since after a disconnect the event stays
 * signaled while the interface is cleared. Replies come back as pipe-separated text whose first
 * part is a status, usually "OK", and the remaining parts carry data or error text. The providers
 * last sent to the service are remembered, and they decide which kind of file container is built.
 */
using Android.Content;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Alnotor.Warehouse.EDO;
using Com.Alnotor.Plugin;

using Alnotor.Warehouse.Compact.Plugins;
using Android.OS;
using Alnotor.Warehouse.Compact.EDO.MDLP;
using System.Security.Cryptography;

namespace Alnotor.Warehouse.Compact.EDO
{
    public class EDOPluginConnection : Java.Lang.Object, Alnotor.Warehouse.Compact.Plugins.IPluginConnection, IServiceConnection,
        IEDOProvider, ISecurityProvider
    {
        /// <summary>
        /// Remote plugin interface, set on connect and cleared on disconnect; null means no call
        /// can be made, and most methods throw, return empty or return a failure string in that
        /// case.
        /// </summary>
        IPluginInterop _remote;
        /// <summary>
        /// Counts disconnects and is never decreased, so it keeps ConnectionLost true even after a
        /// later reconnect.
        /// </summary>
        int disconnections = 0;

        /// <summary>
        /// Starts unsignaled so callers block until the first connect; nothing here resets it, so
        /// once signaled all later waits return at once, including after a disconnect.
        /// </summary>
        ManualResetEvent serviceConnectMre = new ManualResetEvent(false);

        public bool IsConnected
        {
            get { return _remote != null; }
        }

        /// <summary>
        /// Delegates to getName, which neither waits nor throws and gives an empty string when the
        /// service is not bound.
        /// </summary>
        public string Name => getName();

        public void OnServiceConnected(ComponentName name, IBinder service)
        {
            // Wraps the raw binder in the plugin interface before releasing any threads waiting on
            // the event, so they see a non-null interface on wake-up.
            _remote = IPluginInteropStub.AsInterface(service);
            if (serviceConnectMre != null)
                serviceConnectMre.Set();
        }

        public bool TestNetwork(bool aa)
        {
            return true;
        }

        public bool ConnectionLost
        {
            get { return disconnections > 0; }
        }

        public void OnServiceDisconnected(ComponentName name)
        {
            _remote = null;
            // The count only grows, so one disconnect is enough to mark the connection as lost for
            // the rest of this object's life.
            disconnections += 1;
            // Drops the started-plugin registration under the provider's intent name, so the
            // plugin manager no longer treats this plugin as running.
            PluginManagerBase<EDOPluginConnection>.RemoveStartedPlugin("com.alnotor.intent.EDOProvider");
        }

        public void Sign()
        {
            // Request IPC

            _remote.Invoke("test");
        }

        public string getName()
        {
            if (_remote == null)
                return "";

            // Request IPC

            return _remote.Invoke("getName");
        }

        public void SendDocumentZip(string documentInZip, CertificateInfo certificate, byte[] pin)
        {
        }

        public void SetSecurityProvider(ISecurityProvider provider)
        {
        }

        /// <summary>
        /// Blocks until the service has connected at least once, then picks the container type from
        /// the EDO provider last sent to the service and hands the current remote interface to the
        /// container so it can make its own calls.
        /// </summary>
        public IFileContainer CreateContainer(object sourceDocument)
        {
            // Request IPC
            serviceConnectMre.WaitOne();
            // Anything other than a warehouse Document yields null rather than an exception.
            if (!(sourceDocument is Alnotor.Warehouse.Document))
                return null;

            // Only the exact provider name "edo.mdlp" selects the MDLP container; a null or any
            // other name falls through to the TaxCom container.
            if (_lastSeenEDOProvider != null && _lastSeenEDOProvider == "edo.mdlp")
            {
                MDLPFileContainer mdlpContainer = new MDLPFileContainer((Document)sourceDocument);
                ((IFileContainer)mdlpContainer).SetRemoteConnection(this._remote);
                return mdlpContainer;
            }
            else
            {
                TaxComEDOFileContainer container = new TaxComEDOFileContainer((Document)sourceDocument);
                ((IFileContainer)container).SetRemoteConnection(this._remote);
                return container;
            }
        }

        /// <summary>
        /// Signing is done by the container itself through the remote interface it was given in
        /// CreateContainer; this method only waits for the connection first.
        /// </summary>
        public string[] ApplySignature(IFileContainer container, CertificateInfo cert, byte[] pin)
        {
            // Request IPC
            serviceConnectMre.WaitOne();
            return container.ApplySignature(cert, pin);
        }

        public string SendContainer(IFileContainer container, CertificateInfo cert, byte[] pin)
        {
            // Request IPC
            serviceConnectMre.WaitOne();

            // MDLP containers are sent with their client, user and secret credentials; every other
            // container is sent by its documents folder alone, with no auth parameters.
            if (container is Alnotor.Warehouse.Compact.EDO.MDLP.MDLPFileContainer)
            {
                return SendDocument(container as MDLPFileContainer, cert, pin);
            }
            else
            {
                return SendDocument(container.DocumentsFolder, cert, pin, null);
            }
        }

        public virtual string SendDocument(string documentFolder, CertificateInfo certificate, string[] authParams)
        {
            return null;
        }

        /// <summary>
        /// Sends the folder, the certificate and the PIN, both Base64-encoded, plus the container's
        /// credentials, and returns the second part of the reply. For example "OK|123" returns
        /// "123".
        /// </summary>
        public string SendDocument(MDLPFileContainer container, CertificateInfo cert, byte[] pin)
        {
            // Request IPC

            serviceConnectMre.WaitOne();

            if (_remote == null)
                throw new Exception(LR.Get("Error connecting to Document Flow service."));

            var retValue = _remote.Invoke("sendDocument", container.DocumentsFolder, cert.ToBase64(), Convert.ToBase64String(pin),
                container.ClientId, container.UserId, container.SecreteCode);

            // Split without dropping empty parts so the status is always the first part, even when
            // the reply starts with a separator.
            var comps = retValue.Split(new string[] { "|" }, StringSplitOptions.None);
            if (comps[0] != "OK")
            {
                // Error text is taken from the second non-empty part. For example "ERR|bad cert"
                // throws "bad cert", while a single-part reply such as "FAIL" throws the whole
                // reply.
                var errs = retValue.Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries);
                Log.Write("error executing SENDCONTAINER");
                if (errs.Length > 1)
                    throw new Exception(errs[1]);
                else
                    throw new Exception(retValue);
            }

            return comps[1];
        }

        /// <summary>
        /// Same request and reply handling as the MDLP overload, but with only the folder,
        /// certificate and PIN; the auth parameters argument is not sent.
        /// </summary>
        public string SendDocument(string documentsFolder, Alnotor.Warehouse.EDO.CertificateInfo cert, byte[] pin, string[] authparams)
        {
            // Request IPC
            serviceConnectMre.WaitOne();

            if (_remote == null)
                throw new Exception(LR.Get("Error connecting to Document Flow service."));

            var retValue = _remote.Invoke("sendDocument", documentsFolder, cert.ToBase64(), Convert.ToBase64String(pin));

            var comps = retValue.Split(new string[] { "|" }, StringSplitOptions.None);
            if (comps[0] != "OK")
            {
                var errs = retValue.Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries);
                Log.Write("error executing SENDDOCUMENT");
                if (errs.Length > 1)
                    throw new Exception(errs[1]);
                else
                    throw new Exception(retValue);
            }

            return comps[1];
        }

        public byte[] DecryptCmsEnvelopedData(byte[] cmsEnvelopedData, CertificateInfo certificate, byte[] pin)
        {
            throw new NotSupportedException();
        }

        public byte[] CreatePKCS7Sign(byte[] data, CertificateInfo certificate, byte[] pin)
        {
            throw new NotSupportedException();
        }

        public IList<CertificateInfo> GetCertificates()
        {
            return this.GetCertificates("");
        }

        /// <summary>
        /// Returns an empty list instead of throwing when the service is not bound. For example, a
        /// reply of "OK|A$B|EMULATED|C" yields a certificate built from "A" and "B", emulated
        /// certificate number 0, then a certificate built from "C" alone.
        /// </summary>
        public IList<CertificateInfo> GetCertificates(string cryptoProv)
        {
            serviceConnectMre.WaitOne();
            var lst = new List<CertificateInfo>();
            if (_remote == null)
            {
                return lst;
            }

            var retValue = _remote.Invoke("getCertificates", cryptoProv);
            // Empty parts are dropped, and any "OK" part is skipped below, so the status token
            // never becomes a certificate.
            string[] certs = retValue.Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries);

            int i = 0;
            foreach (string c in certs)
            {
                if (c != "OK")
                {
                    try
                    {
                        // Emulated entries are numbered from zero in the order they appear,
                        // counting only emulated entries.
                        if (c.Contains("EMULATED"))
                        {
                            //Fake certificate
                            lst.Add(new EmulatedCertificate(i++));
                        }
                        else
                        {
                            // A "$" separates two fields; an entry with exactly two fields uses
                            // the two-argument constructor, and any other count keeps only the
                            // first field.
                            var elements = c.Split(new string[] { "$" }, StringSplitOptions.RemoveEmptyEntries);
                            if (elements.Length == 2)
                            {
                                lst.Add(new CertificateInfo(elements[0], elements[1]));
                            }
                            else
                            {
                                lst.Add(new CertificateInfo(elements[0]));
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Write("Error deserializing certificate from <" + c + ">");
                        Log.Write(ex);
                    }
                }
            }
            return lst;
        }

        private List<String> cashedSupportedNames;

        /// <summary>
        /// Asks the service once and caches the names; an empty result is not cached, so the next
        /// call asks the service again. For example "OK|a|b" gives ["a","b"].
        /// </summary>
        internal List<string> getSupportedNames()
        {

            if (cashedSupportedNames != null && cashedSupportedNames.Count > 0)
                return cashedSupportedNames;

            serviceConnectMre.WaitOne();

            if (_remote == null)
                throw new Exception(LR.Get("Error connecting to Document Flow service."));

            var retValue = _remote.Invoke("getsupportednames");
            string[] names = retValue.Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries);

            // The status check ignores case, and a bare "OK" with no names returns an empty list.
            if (names.Length > 1 && names[0].ToUpper() == "OK")
            {
                List<string> ret = new List<string>();
                for (int i = 1; i < names.Length; i++)
                    ret.Add(names[i]);

                cashedSupportedNames = ret;
                return ret;
            }
            return new List<string>();
        }

        public void SetIsTestStand(bool value)
        {
            serviceConnectMre.WaitOne();
            if (_remote == null)
                throw new Exception(LR.Get("Error connecting to Document Flow service."));

            var retValue = _remote.Invoke("setisteststand", value ? "True" : "False");
            var resp = retValue.Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries);
            // A reply with fewer than two non-empty parts returns without error; with two or more,
            // anything other than a case-insensitive "OK" status throws.
            if (resp.Length > 1)
            {
                if (resp[0].ToUpper() == "OK")
                    return;

                throw new Exception(LR.Get("Failed to set current profile."));
            }
        }

        public bool GetIsTestStand()
        {
            serviceConnectMre.WaitOne();
            if (_remote == null)
                throw new Exception(LR.Get("Error connecting to Document Flow service."));

            var retValue = _remote.Invoke("getisteststand", null);
            string[] resp = retValue.Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries);
            if (resp.Length > 1 && resp[0].ToUpper() == "OK")
            {
                // Only the exact text "True" maps to true. For example "OK|true" returns false.
                return resp[1] == "True" ? true : false;
            }

            throw new Exception(LR.Get("Failed to retrieve current profile."));
        }

        public string GetTicketXml(string documentID, CertificateInfo certificate, byte[] pincode, string[] authParams)
        {
            serviceConnectMre.WaitOne();
            if (_remote == null)
                throw new Exception(LR.Get("Error connecting to Document Flow service."));

            // The PIN bytes are decoded as UTF-8 text; a null PIN is sent as an empty string.
            var pin = String.Empty;
            if (pincode != null)
                pin = System.Text.Encoding.UTF8.GetString(pincode, 0, pincode.Length);

            // The auth parameters must hold at least three entries, which are sent in order; a
            // reply without an OK status and a value gives null.
            var retValue = _remote.Invoke("gettickettext", documentID, certificate.ToBase64(), authParams[0], authParams[1], authParams[2], pin);
            string[] resp = retValue.Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries);
            if (resp.Length > 1 && resp[0].ToUpper() == "OK")
            {
                return resp[1];
            }

            return null;
        }


        public string GetUsersXml(CertificateInfo cert, string[] authParams, string pin)
        {
            serviceConnectMre.WaitOne();
            if (_remote == null)
                throw new Exception(LR.Get("Error connecting to Document Flow service."));

            // Returns the raw reply unparsed, so the caller has to read the status part itself.
            return _remote.Invoke("getusers", cert.ToBase64(), authParams[0], authParams[1], authParams[2], pin);
        }

        internal void Init()
        {
            serviceConnectMre.WaitOne();

            if (_remote == null)
                throw new Exception(LR.Get("Error connecting to Document Flow service."));
            var retValue = _remote.Invoke("init");
            string[] resp = retValue.Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries);
            // Throws only when the reply has two or more parts and the status is not OK. For
            // example "ERR|x" throws "init ERR|x".
            if (resp.Length > 1 && resp[0].ToUpper() != "OK")
                throw new Exception("init " + retValue);
        }

        internal List<string> getPrerequisites()
        {
            List<string> errors = new List<string>();

            serviceConnectMre.WaitOne();

            if (_remote == null)
                throw new Exception(LR.Get("Error connecting to Document Flow service."));
            var retValue = _remote.Invoke("getprerequisites");
            string[] resp = retValue.Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries);
            // Parts after a non-OK status are returned as error messages. For example "FAIL|a|b"
            // gives ["a","b"], while any OK reply gives an empty list.
            if (resp.Length > 1 && resp[0].ToUpper() != "OK")
            {
                for (int i = 1; i < resp.Length; i++)
                {
                    errors.Add(resp[i]);
                }
            }

            return errors;
        }

        string _lastSeenEDOProvider;
        string _lastSeenCryptoProvider;

        internal void setLastSeenProviders(string currentEDOProvider, string currentCryptoProvider,
            bool forse = false)
        {
            // The service is only called when the providers differ from the last ones sent, unless
            // forse asks for a resend anyway.
            if (forse || _lastSeenEDOProvider != currentEDOProvider || _lastSeenCryptoProvider != currentCryptoProvider)
            {
                if (_remote == null)
                    return;
                _lastSeenEDOProvider = currentEDOProvider;
                _lastSeenCryptoProvider = currentCryptoProvider;
                // Unlike the other calls this one does not wait for the connection; without
                // _remote it returns before the cached values change.
                _remote.Invoke("setproviders", currentEDOProvider, currentCryptoProvider);
            }
        }

        /// <summary>
        /// Applies a signature with an appropriate algorithm to all documents in a specified folder
        /// </summary>
        /// <param name="documentsFolder">A path to the folder with the documents</param>
        /// <param name="cert">A certificate to sign</param>
        /// <param name="pin">A PIN code of the certificate</param>
        /// <returns>An array of URIs (locations) of signed documents</returns>
        public string[] ApplySignature(string documentsFolder, CertificateInfo cert, byte[] pin)
        {
            throw new Exception("Abstract EDOPlugin::ApplySignature");
        }

        /// <summary>
        /// Unlike setLastSeenProviders, this waits for the connection, does not update the
        /// remembered providers, and accepts only the exact reply "OK", throwing any other reply as
        /// the message.
        /// </summary>
        internal void SetProviders(string edoProvider, string cryptoProvider)
        {
            serviceConnectMre.WaitOne();
            if (_remote == null)
            {
                return;
            }

            var retValue = _remote.Invoke("setProviders", edoProvider, cryptoProvider);
            if (retValue != "OK")
                throw new Exception(retValue);
        }

        public void StopAll()
        {
        }

        public bool IsPrefferedFor(CertificateInfo certificate)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Forwards any method name and arguments unchanged. When not connected it returns a
        /// failure in the same pipe format instead of throwing, so callers can parse every result
        /// the same way.
        /// </summary>
        internal string CallMethod(string methodname, string[] theParams)
        {
            serviceConnectMre.WaitOne();
            if (_remote == null)
                return "FAIL|Service connection not established";

            var retValue = _remote.Invoke(methodname, theParams);
            return retValue;
        }

        public string TestConnection(string certAsString, byte[] pincode, string clientId, string userId, string userSecret, bool doUseSandBox)
        {
            return string.Empty;
        }

        public bool GetUpdated()
        {
            return false;
        }

        public void PreStopAll()
        {
        }
    }
}

/*
 * Signs plain text and SMEV XML envelopes, and verifies signed XML, through COM objects created by
 * ProgID from CAPICOM and CAdESCOM. Every public entry point holds _lockObj and calls Init, which
 * replaces the four shared static COM objects. It then sets their Options, Certificate and Content
 * properties before signing or verifying, so these objects carry per-call state that the lock
 * keeps from interleaving. Both signing methods find the certificate through GetCertificate and
 * run inside TryAction, which turns any failure into a CriptoPROCSPWrapperException or an
 * OperationCanceledException. Verify does the same handling inline.
 */
using System.Runtime.CompilerServices;
using System;
using System.Linq;
using System.Xml;
using System.Reflection;
using Microsoft.CSharp.RuntimeBinder;

using System.Text;
using Alnotor.Core.Helpers;
using System.Collections.Generic;

namespace MelleVia.KIZ.IO.Marcyronia
{
    public static class CriptoPROCSPWrapper
    {
        /// <summary>
        /// Held by TryAction and Verify for the whole operation, Init included, because every call
        /// mutates the same static COM objects.
        /// </summary>
        private static object _lockObj = new object();

        /// <summary>
        /// Set to true only at the end of Init, after all four objects were created.
        /// </summary>
        private static bool _inited = false;

        private static object _CAPICOM_store;

        private static object _CAdESCOM_CPSigner;

        private static object _CAdESCOM_CadesSignedData;

        /// <summary>
        /// Shared by SignSmev for signing and by Verify for verification, which is why each sets
        /// Options before use.
        /// </summary>
        private static object _CAdESCOM_SignedXML;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string InternalSignText(string text, string thumbprint)
        {
            // Captured by the delegate, since an Action cannot return a value.
            string result = null;
            TryAction(delegate
            {
                Init();
                dynamic certificate = GetCertificate(thumbprint);
                ((dynamic)_CAdESCOM_CPSigner).Options = 2;
                ((dynamic)_CAdESCOM_CPSigner).Certificate = certificate;
                ((dynamic)_CAdESCOM_CadesSignedData).Content = text;
                try
                {
                    result = ((dynamic)_CAdESCOM_CadesSignedData).SignCades(_CAdESCOM_CPSigner, 1, true) as string;
                }
                catch (Exception ex)
                {
                    // The inner exception's full text is concatenated into this message, so the
                    // cancellation-phrase check in TryAction can still match it.
                    throw new Exception("Не удалось получить подпись тег 1191 или тег 1307: " + ex);
                }
            });
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static dynamic GetCertificate(dynamic thumbprint)
        {
            try
            {
                ((dynamic)_CAPICOM_store).Open();
            }
            catch (Exception ex)
            {
                throw new Exception("Не удалось открыть хранилище сертификатов: " + ex);
            }
            // Certificates are matched against the given thumbprint.
            dynamic certificated = ((dynamic)_CAPICOM_store).Certificates.Find(0, (string)thumbprint);
            if (certificated.Count == 0)
            {
                throw new Exception("Не найден сертификат с указанным хеш-кодом в хранилище");
            }
            // Count was checked first, so Item(1) takes the first match.
            dynamic certificate = certificated.Item(1);
            if (certificate == null)
            {
                throw new Exception("Не удалось получить сертификат из хранилища");
            }
            return certificate;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string SignSmev(string xmlMessage, string thumbprint)
        {
            string result = null;
            TryAction(delegate
            {
                Init();
                dynamic certificate = GetCertificate(thumbprint);
                ((dynamic)_CAdESCOM_CPSigner).Options = 2;
                ((dynamic)_CAdESCOM_CPSigner).Certificate = certificate;
                // The exported certificate fills the {Certificate} placeholder of the embedded
                // envelope template.
                string certificateBase64 = certificate.Export(0) as string;
                string template = ResourcesHelper.GetAsString(Assembly.GetExecutingAssembly(), "Marcyronia.SmevEnvelope.xml");
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(xmlMessage);
                // Declarations are collected into a list before removal, because removing nodes
                // while enumerating ChildNodes would change the collection being walked. Example:
                // <?xml version="1.0"?><a/> leaves OuterXml as <a/>, which encodes to PGEvPg==.
                List<XmlNode> list = (from x in doc.ChildNodes.OfType<XmlNode>().Where((XmlNode x) => (x.NodeType == XmlNodeType.XmlDeclaration))
                    select x).ToList();
                list.ForEach(delegate(XmlNode x)
                {
                    doc.RemoveChild(x);
                });
                string arg = Convert.ToBase64String(Encoding.UTF8.GetBytes(doc.OuterXml));
                // Replace substitutes every occurrence of each placeholder.
                string content = template.Replace("{Certificate}", certificateBase64).Replace("{Content}", arg);
                ((dynamic)_CAdESCOM_SignedXML).Options = 2;
                ((dynamic)_CAdESCOM_SignedXML).Content = content;
                try
                {
                    result = (string)((dynamic)_CAdESCOM_SignedXML).Sign(_CAdESCOM_CPSigner);
                }
                catch (Exception ex)
                {
                    // Here ex becomes the inner exception rather than part of the message, so
                    // TryAction's phrase check sees only this fixed text.
                    throw new Exception("Не удалось сформировать подпись сообщения: ", ex);
                }
            });
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Verify(string envelop)
        {
            try
            {
                lock (_lockObj)
                {
                    Init();
                    ((dynamic)_CAdESCOM_SignedXML).Options = 0;
                    ((dynamic)_CAdESCOM_SignedXML).Verify(envelop);
                    // Success is signalled only by the COM Verify call not throwing; every failure
                    // leaves through the catch, so this method never returns false.
                    return true;
                }
            }
            catch (Exception ex)
            {
                // A message containing the cancellation phrase becomes an
                // OperationCanceledException. Anything else is logged and rethrown with ex as the
                // inner exception.
                if (ex.Message.IsNotNullOrEmpty() && ex.Message.Contains("Отменено пользователем"))
                {
                    throw new OperationCanceledException();
                }
                Log.Write("Ошибка нативного криптопровайдера: ", ex);
                throw new Exception("Внутренняя ошибка нативного криптопровайдера - возможно он не установлен на устройстве ", ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void Init()
        {
            try
            {
                // Each object is created anew on every call. A failure stops Init at that step,
                // leaving the fields already assigned replaced and _inited unchanged.
                _CAPICOM_store = GetCom("CAPICOM.Store");
            }
            catch (Exception inner)
            {
                throw new Exception("Не удалось инициализировать CAPICOM.Store: ", inner);
            }
            try
            {
                _CAdESCOM_CPSigner = GetCom("CAdESCOM.CPSigner");
            }
            catch (Exception inner3)
            {
                throw new Exception("Не удалось инициализировать CAdESCOM.CPSigner: ", inner3);
            }
            try
            {
                _CAdESCOM_CadesSignedData = GetCom("CAdESCOM.CadesSignedData");
            }
            catch (Exception inner12)
            {
                throw new Exception("Не удалось инициализировать CAdESCOM.CadesSignedData: ", inner12);
            }
            try
            {
                _CAdESCOM_SignedXML = GetCom("CAdESCOM.SignedXML");
            }
            catch (Exception inner13)
            {
                throw new Exception("Не удалось инициализировать CAdESCOM.SignedXML: ", inner13);
            }
            _inited = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static dynamic GetCom(string progId)
        {
            // If the ProgID is not registered, GetTypeFromProgID returns null and CreateInstance
            // throws, which Init wraps. Where the runtime has no unmanaged activation (Mono), a loaded class with that ProgId.
            return Activator.CreateInstance(Alnotor.Runtime.InteropServices.DispatchHelper.GetTypeFromProgID(progId));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void TryAction(Action action)
        {
            lock (_lockObj)
            {
                try
                {
                    action();
                }
                catch (Exception ex)
                {
                    // Only ex.Message is inspected, not inner exceptions, so a cancellation is
                    // reported only when the phrase appears in the message itself.
                    if (ex.Message.IsNotNullOrEmpty() && ex.Message.Contains("Отменено пользователем"))
                    {
                        throw new OperationCanceledException();
                    }
                    Log.Write("Ошибка, связанная с криптографией", ex);
                    // The original exception is logged but not attached, so callers get only this
                    // fixed message.
                    throw new CriptoPROCSPWrapperException("Во время операции произошла ошибка, связанная с криптографией");
                }
            }
        }
    }
}

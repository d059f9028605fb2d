/*
 * Base class for document exchange providers. It signs the files of a document folder and sends
 * the folder as a zip, leaving the transfer itself to SendDocumentZip in a subclass. Signing walks
 * the folder and its direct subfolders, asks the security provider to sign each eligible file, and
 * writes the signature beside the file. Sending zips the folder into a uniquely named file in a
 * directory above it, passes that zip to SendDocumentZip, and deletes it afterwards whether the
 * send succeeded or threw. SetSecurityProvider must be called before signing or before
 * DefaultSertificate is read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Android.Util;
using Com.Alnotor.Plugin;

namespace Alnotor.Warehouse.EDO
{
    public abstract class EDOProviderBase : IEDOProvider
    {
        // декларированный в старых API формат имени подписи
        private const string SIGN_FILE_NAME_SUFFIX = ".sign.p7s";

        /// <summary>
        /// Files with exactly these names (ordinal, case-sensitive comparison) are never signed.
        /// </summary>
        private const string CARD_FILE_NAME = "card.xml";
        private const string META_FILE_NAME = "meta.xml";

        private ISecurityProvider _securityProvider;
        private string[] additionalParams;



        public Android.Content.Context context;

        public string[] AdditionalParams
        {
            get
            {
                return additionalParams;
            }
            set
            {
                additionalParams = value;
            }
        }

        

        /// <summary>
        /// Zips documentFolder, passes the zip to SendDocumentZip and returns null on success.
        /// Exceptions from zipping or sending propagate once the finally block has removed the zip.
        /// </summary>
        public virtual string SendDocument(string documentFolder, CertificateInfo certificate, byte[] pin, string[] authParams)
        {
            string zipDocumentFile = "";
            try
            {
                zipDocumentFile = ZipDocumentFolder(documentFolder);
                SendDocumentZip(zipDocumentFile, certificate, pin);
                return null;
            }
            finally
            {

                // Runs on success and on failure. If zipping failed, the path is still empty and
                // File.Exists returns false, so nothing is deleted. A delete failure is only
                // logged and does not replace an exception already in flight.
                if (File.Exists(zipDocumentFile))
                {
                    try
                    {
                        File.Delete(zipDocumentFile);
                    }
                    catch (Exception e)
                    {
                        Android.Util.Log.Debug("EDO", $"error deleting file {zipDocumentFile}: {e.GetType()} {e.Message}");
                    }
                }
            }

        }

        /// <summary>
        /// Each provider implements this to transmit the prepared zip. The file is deleted as soon
        /// as this method returns or throws, so the provider cannot keep the path for later use.
        /// </summary>
        public abstract void SendDocumentZip(string zipDocumentFile, CertificateInfo certificate, byte[] pin);



        #region Работа с провайдером безопасности
        /// <summary>
        /// Заменить провайдер безопасности
        /// </summary>
        /// <param name="provider"></param>
        public virtual void SetSecurityProvider(ISecurityProvider provider)
        {
            _securityProvider = provider;
        }
        protected ISecurityProvider SecurityProvider
        {
            get { return _securityProvider; }
        }
        #endregion

        #region Тестовый раздел

        /// <summary>
        /// сертификат по умолчанию (первый из провайдера безопасности)
        /// </summary>
        public CertificateInfo DefaultSertificate
        {
            // Throws if no security provider was set; otherwise returns the first certificate the
            // provider lists, or null when it lists none.
            get {
                var certs = _securityProvider.GetCertificates();
                if (certs != null && certs.Count > 0) return certs[0];
                return null;
            }
        }

        /// <summary>
        /// системное имя сервиса
        /// </summary>
        public string Name {
            get
            {
                return "Abstract";
            }
        }

        #endregion

        #region работа с отдельными файлами
        private string ZipDocumentFolder(string documentFolder)
        {
            // Places the zip in the parent of documentFolder's directory name, outside the folder,
            // so the zip is not packed into itself. Example: /a/b/docs gives /a/<guid>.zip, while
            // /a/b/docs/ gives /a/b/<guid>.zip. A new GUID per call gives each zip a distinct
            // name.
            string zipDocumentFile = Path.Combine(Directory.GetParent(Path.GetDirectoryName(documentFolder)).FullName, Guid.NewGuid().ToString() + ".zip");
            ZipFile.CreateFromDirectory(documentFolder, zipDocumentFile);
            return zipDocumentFile;
        }

        // подписать все файлы в указанной папке с указанным контейнером с ключом (паролем)
        private string[] SignDocuments(string documentFolder, CertificateInfo certificate, byte[] pin)
        {
            var signatureFiles = new List<string>();

            // Subfolders are listed before any signature is written. Only this one level is
            // visited, so files in deeper folders are not signed.
            var documentsSubfolders = Directory.GetDirectories(documentFolder).ToArray();

            // Top-level files are signed first, then each subfolder in the order the file system
            // lists them.
            SignInDirectory(documentFolder, certificate, pin, signatureFiles);

            foreach (var subfolder in documentsSubfolders)
            {
                SignInDirectory(Path.Combine(documentFolder, subfolder), certificate, pin, signatureFiles);
            }
            return signatureFiles.ToArray();
        }

        private void SignInDirectory(string directory, CertificateInfo certificate, byte[] pin, List<string> signatureFiles)
        {
            // Files are copied into an array before signing, so the .sign.p7s files written during
            // this loop are not picked up and signed again.
            foreach (var fileName in Directory.EnumerateFiles(directory).ToArray())
            {
                string preffix = Path.GetFileName(fileName);
                // Skips card.xml, meta.xml, existing .sign.p7s files and any name ending in "cer";
                // the suffix test is case-sensitive, so a ".CER" file is signed. Everything else
                // gets a signature. Example: invoice.xml is signed, while invoice.sign.p7s and
                // key.cer are not.
                if (string.CompareOrdinal(preffix, CARD_FILE_NAME) != 0 && string.CompareOrdinal(preffix, META_FILE_NAME) != 0 && !preffix.EndsWith(SIGN_FILE_NAME_SUFFIX) && !preffix.EndsWith("cer"))
                {
                    signatureFiles.Add(SignDocument(fileName, certificate, pin));
                }
            }
        }

        /// <summary>
        /// Reads the whole file into memory and passes it, the certificate and the pin to the
        /// security provider. The returned signature bytes are written beside the document, and the
        /// signature path is returned.
        /// </summary>
        private string SignDocument(string documentFileName, CertificateInfo certificate, byte[] pin)
        {
            var documentBytes = File.ReadAllBytes(documentFileName);
            var signBytes = SecurityProvider.CreatePKCS7Sign(documentBytes, certificate, pin);
            var signFileName = GetSignFileName(documentFileName);
            File.WriteAllBytes(signFileName, signBytes);
            return signFileName;
        }

        /// <summary>
        /// Replaces the extension with .sign.p7s and, while that name exists, prepends "1_".
        /// Example: doc.xml gives doc.sign.p7s, then 1_doc.sign.p7s, then 1_1_doc.sign.p7s. As a
        /// result, doc.xml and doc.pdf in one folder, or a second signing pass, never overwrite an
        /// earlier signature.
        /// </summary>
        protected string GetSignFileName(string documentFileName)
        {
            var directory = Path.GetDirectoryName(documentFileName);
            var fileNameWithoutExtension = Path.GetFileNameWithoutExtension(Path.GetFileName(documentFileName));
            var fileName = fileNameWithoutExtension + SIGN_FILE_NAME_SUFFIX;
            var path = Path.Combine(directory, fileName);
            while (File.Exists(path))
            {
                path = Path.Combine(directory, "1_" + Path.GetFileName(path));
            }
            return path;
        }
        #endregion


        #region работа с папкками документов
        public IFileContainer CreateContainer(object sourceDocument)
        {
            return null;
        }

        /// <summary>
        /// Подписать текущий документ папками, файлами
        /// </summary>
        /// <param name="documentsFolder"></param>
        /// <param name="cert"></param>
        /// <param name="pin"></param>
        /// <returns></returns>
        public virtual string[] ApplySignature(string documentsFolder, CertificateInfo cert, byte[] pin)
        {
            // Returns the paths of the signature files written, top folder first.
            return SignDocuments(documentsFolder, cert, pin);
        }

        /// <summary>
        /// Подписать текущий документ
        /// </summary>
        public string[] ApplySignature(IFileContainer container, CertificateInfo cert, byte[] pin)
        {

            // Подпишем документы
            var signs = SignDocuments(container.DocumentsFolder, cert, pin);

            //сохраним сертификат формата cer к документу
            saveCertificateFile(container.DocumentsFolder, cert);

            return signs;
        }

        private void saveCertificateFile(string documentsFolder, CertificateInfo cert)
        {
        }

        /// <summary>
        /// Поставить директорию контейнера в отправку
        /// </summary>
        /// <param name="container"></param>
        /// <param name="cert"></param>
        /// <param name="pincode"></param>
        /// <returns></returns>
        public string SendContainer(IFileContainer container, CertificateInfo cert, byte[] pincode)
        {
            // Same flow as SendDocument applied to the container's folder, but a failed send is
            // logged before it is rethrown; the bare throw keeps the original stack trace.
            string zipDocumentFile = "";
            try
            {
                zipDocumentFile = ZipDocumentFolder(container.DocumentsFolder);
                SendDocumentZip(zipDocumentFile, cert, pincode);
                return null;
            }
            catch (Exception e)
            {
                Android.Util.Log.Debug("EDO", $"error sending file {zipDocumentFile}: {e.GetType()} {e.Message}");
                throw;
            }
            finally
            {
                // Removes the zip after both success and failure; a failed delete is only logged.
                if (File.Exists(zipDocumentFile))
                {
                    try
                    {
                        File.Delete(zipDocumentFile);
                    }
                    catch (Exception e)
                    {
                        Android.Util.Log.Debug("EDO", $"error deleting file {zipDocumentFile}: {e.GetType()} {e.Message}");
                    }
                }
            }

        }


        /// <summary>
        /// возвращает xml документа с квитанцией о выполнении
        /// </summary>
        /// <param name="documentID"></param>
        /// <param name="certificate"></param>
        /// <param name="pin"></param>
        /// <param name="authParams"></param>
        /// <returns></returns>
        public virtual string GetTicketXml(string documentID, CertificateInfo certificate, byte[] pin, string[] authParams)
        {
            return null;
        }

        /// <summary>
        /// xml пользователей ЭДО
        /// </summary>
        /// <returns></returns>
        public virtual string GetUsersXml(CertificateInfo cert, string[] authParams)
        {
            return null;
        }

        // признак тестового или рабочего стенда
        public virtual bool GetIsTestStand()
        {
            // Defaults to the test stand, and the setter below does nothing, so switching stands
            // takes effect only in subclasses that override both.
            return true;
        }

        public virtual void SetIsTestStand(bool value)
        {
        }


        public virtual string TestConnection(string certAsString, byte[] pincode, string clientId, string userId, string userSecret, bool doUseSandBox)
        {
            return string.Empty;
        }

        public virtual string GetUsersXml(CertificateInfo cert, string[] authParams, string pin)
        {
            return null;
        }

        public virtual bool TestNetwork(bool doUseSandBox)
        {
            return true;
        }

        #endregion


    }
}

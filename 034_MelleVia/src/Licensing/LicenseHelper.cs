/*
 * Loads license files, checks their XML signature against a stored RSA key, and turns the signed
 * content into LicenseData objects. Loading a file runs LoadLicense, which first verifies the
 * signature through VerifySignedFile and VerifyXmlSignature and then reloads the file for
 * ReadLicenseDocument. ResolveLicense and ValidateLicenseFiles scan a folder and run that load on
 * each file. They then check the device entries through CheckDeviceInLicense, which also copies a
 * matching entry's attributes into the license. A separate pair encrypts a string with Rijndael
 * under the static key and IV fields and keeps it as a binary registry value. Most internal
 * members are one-line wrappers around a single framework call, with object-typed parameters cast
 * back at use.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;

namespace Licensing
{
    internal sealed partial class LicenseHelper
    {
        /// <summary>
        /// RSA key as an XML string. VerifyXmlSignature imports it with FromXmlString and checks
        /// every license signature against it, so changing it invalidates all existing signed
        /// files.
        /// </summary>
        private static readonly object PublicKeyXml;
        /// <summary>
        /// File name that ReadLicenseFile joins to the application base directory. Path.Combine
        /// drops the base if this value is a rooted path.
        /// </summary>
        private static object LicenseFileName;
        /// <summary>
        /// Key bytes for the registry cipher, passed to EncryptString and DecryptBytes. A null or
        /// empty array is rejected there with ArgumentNullException, and RijndaelManaged rejects a
        /// length that is not a valid key size.
        /// </summary>
        private static readonly object RegistryCipherKey;
        /// <summary>
        /// IV for the registry cipher. With RijndaelManaged's default 128-bit block it must be 16
        /// bytes, or setting IV throws CryptographicException.
        /// </summary>
        private static readonly object RegistryCipherIv;

        /// <summary>
        /// Parses the file into a fresh document, with external resolution disabled, and returns
        /// the signature result. A missing file or malformed XML throws from Load instead of
        /// returning false.
        /// </summary>
        public static bool VerifySignedFile(object path)
        {
            XmlDocument document = new XmlDocument();
            LoadXmlDocument(document, path);
            return IsXmlSignatureValid(document);
        }

        /// <summary>
        /// Runs three cheap structural checks before any cryptography, and each failure returns
        /// false. The root needs the named child element, that element needs the named attribute,
        /// and the attribute's value must equal the expected string under ordinal, case-sensitive
        /// comparison.
        /// </summary>
        public static bool VerifyXmlSignature(object document)
        {
            // The XmlNode indexer returns the first child element with that name, or null, which
            // the next test relies on.
            XmlElement objectElement = (XmlElement)GetChildElement(GetDocumentElement(document), ResourceStrings.PiyB8qTtuS(72290));
            if (objectElement == null)
            {
                return false;
            }
            // This null check must come first, because the comparison below reads Value from the
            // same lookup and would throw on a missing attribute.
            if (GetNamedAttribute(GetAttributes(objectElement), ResourceStrings.PiyB8qTtuS(72306)) == null)
            {
                return false;
            }
            if (IsNotEqualString(GetNodeValue(GetNamedAttribute(GetAttributes(objectElement), ResourceStrings.PiyB8qTtuS(72306))), ResourceStrings.PiyB8qTtuS(72314)))
            {
                return false;
            }

            // SignedXml.LoadXml requires a Signature element, so the document root must itself be
            // the signature, with the checked child nested inside it. Any other root makes LoadXml
            // throw rather than return false.
            SignedXml signedXml = new SignedXml();
            LoadSignedXml(signedXml, GetDocumentElement(document));
            XmlDocument keyDocument = new XmlDocument();
            LoadXmlString(keyDocument, PublicKeyXml);
            CspParameters cspParams = new CspParameters();
            // UseMachineKeyStore makes the provider open its key container in the machine store
            // instead of the current user's profile.
            SetKeyStoreFlags(cspParams, CspProviderFlags.UseMachineKeyStore);
            RSACryptoServiceProvider rsa = new RSACryptoServiceProvider(cspParams);
            // Imports the public parameters from the same XML string. CheckSignature then verifies
            // both the SignedInfo signature value and every reference digest with this key.
            ImportRsaKey(rsa, PublicKeyXml);
            return CheckSignatureWith(signedXml, rsa);
        }

        /// <summary>
        /// Builds the path from AppDomain.CurrentDomain.SetupInformation.ApplicationBase plus
        /// LicenseFileName. It then goes through LoadLicenseObject, so it verifies and parses the
        /// file exactly as LoadLicense does and throws CryptographicException on a bad signature.
        /// </summary>
        public static LicenseData ReadLicenseFile()
        {
            string applicationBase = (string)GetApplicationBase(GetAppDomainSetup(GetCurrentAppDomain()));
            string configPath = (string)CombinePath(applicationBase, LicenseFileName);

            return (LicenseData)LoadLicenseObject(configPath);
        }

        /// <summary>
        /// The file is read twice: once inside the signature check on its own XmlDocument, and
        /// again here for parsing. A false result throws CryptographicException, while I/O or XML
        /// errors from either load propagate unchanged.
        /// </summary>
        public static LicenseData LoadLicense(object path)
        {
            if (!IsValidLicenseFile(path))
                throw new CryptographicException(ResourceStrings.PiyB8qTtuS(72332));
            XmlDocument xmldoc = new XmlDocument();
            LoadXmlDocument(xmldoc, path);
            return (LicenseData)ParseLicense(xmldoc);
        }

        /// <summary>
        /// Same as LoadLicense, but for a document that is already loaded. The argument must be an
        /// XmlDocument because every helper casts to it.
        /// </summary>
        public static LicenseData ParseVerifiedLicense(object document)
        {
            if (!IsXmlSignatureValid(document))
                throw new CryptographicException((string)ResourceStrings.PiyB8qTtuS(72332));
            return (LicenseData)ParseLicense(document);
        }

        /// <summary>
        /// Tries two attribute names in a fixed order and returns the value of the first one
        /// present. An attribute that is present but empty returns "" without falling back, and
        /// null means neither exists. A null element throws.
        /// </summary>
        private static string ReadKeyAttribute(object element)
        {
            var attrName = (string)ResourceStrings.PiyB8qTtuS(72386);
            if (GetNamedAttribute(GetAttributes(element), attrName) != null) return (string)GetNodeValue(GetNamedAttribute(GetAttributes(element), attrName));
            attrName = (string)ResourceStrings.PiyB8qTtuS(72);
            if (GetNamedAttribute(GetAttributes(element), attrName) != null) return (string)GetNodeValue(GetNamedAttribute(GetAttributes(element), attrName));
            return null;
        }

        /// <summary>
        /// Same lookup pattern as ReadKeyAttribute, but with the identifier attribute names.
        /// </summary>
        private static string ReadIdAttribute(object element)
        {
            var attrName = (string)ResourceStrings.PiyB8qTtuS(72400);
            if (GetNamedAttribute(GetAttributes(element), attrName) != null) return (string)GetNodeValue(GetNamedAttribute(GetAttributes(element), attrName));
            attrName = (string)ResourceStrings.PiyB8qTtuS(72412);
            if (GetNamedAttribute(GetAttributes(element), attrName) != null) return (string)GetNodeValue(GetNamedAttribute(GetAttributes(element), attrName));
            return null;
        }

        public static bool IsAlwaysValid(object location)
        {
            return true;
        }

        /// <summary>
        /// Walks from the root through two named children to the license element, then reads up to
        /// three optional children. Missing optional children leave their fields as "". A key
        /// element without either key attribute yields null, not "".
        /// </summary>
        private static LicenseData ReadLicenseDocument(object document)
        {
            try
            {
                // The two intermediate elements are not null-checked here. If either is missing,
                // the lookup fails and the catch below reports it.
                XmlElement root = (XmlElement)GetChildElement(GetChildElement(GetDocumentElement(document), ResourceStrings.PiyB8qTtuS(72290)), ResourceStrings.PiyB8qTtuS(72424));
                XmlElement configDataNode = (XmlElement)GetChildElement(root, ResourceStrings.PiyB8qTtuS(72442));
                XmlElement dataNode = (XmlElement)GetChildElement(root, ResourceStrings.PiyB8qTtuS(72468));
                XmlElement keyNode = (XmlElement)GetChildElement(root, ResourceStrings.PiyB8qTtuS(72494));
                string configData = "";
                if (dataNode != null)
                {
                    // OuterXml keeps the element's own tags, so LicenseData receives the whole
                    // element, not just its content.
                    configData = (string)GetOuterXml(dataNode);
                }
                string encryptedKey = "";
                if (keyNode != null)
                {
                    encryptedKey = (string)GetKeyAttribute(keyNode);
                }
                string signedXml = "";
                if (configDataNode != null)
                {
                    // The key attribute of the configuration element is preferred, and the
                    // identifier attribute is used only when the key attribute gives null or "".
                    signedXml = (string)GetKeyAttribute(configDataNode);
                }
                if (IsNullOrEmptyString(signedXml))
                {
                    signedXml = (string)GetIdAttribute(configDataNode);
                }

                // The constructor argument order is data XML, signed value, encrypted key, which
                // differs from the order of the reads above.
                return new LicenseData(configData, signedXml, encryptedKey);
            }
            catch (Exception ex)
            {
                // Every failure during navigation is wrapped here, with the original as inner
                // exception. Callers therefore see InvalidOperationException for malformed license
                // structure.
                throw new InvalidOperationException((string)ResourceStrings.PiyB8qTtuS(72514), ex);
            }
        }

        /// <summary>
        /// Finds the first license file in the folder whose id matches licenseId and whose device
        /// list accepts deviceId. The pre-checks run in order: a missing folder always throws, an
        /// empty deviceId returns null or throws depending on throwOnError, and an empty file list
        /// returns null or throws MissingDeviceIdException.
        /// </summary>
        public static LicenseData ResolveLicense(object licenseFolder, object deviceId, object licenseId, bool throwOnError)
        {
            string[] licFiles;
            bool found = false;
            LicenseData licenseData = null;
            Exception licDaysExc = null;
            string[] licArray;

            if (!DirectoryExists(licenseFolder))
            {
                throw new Alnotor.Licensing.LicensingException((string)FormatMessage(ResourceStrings.PiyB8qTtuS(72568), licenseFolder));
            }
            if (deviceId == null || IsEqualString(deviceId, ""))
            {
                if (!throwOnError) return null;
                throw new Alnotor.Licensing.LicensingException(ResourceStrings.PiyB8qTtuS(72652));
            }
            // Only files matching the resource pattern are considered, taken in the order
            // Directory.GetFiles returns them. The first match wins.
            licFiles = (string[])GetFilesInDirectory(licenseFolder, ResourceStrings.PiyB8qTtuS(72810));
            if (licFiles.Length == 0)
            {
                if (!throwOnError) return null;
                throw new Alnotor.Licensing.MissingDeviceIdException((string)deviceId,
                     (string)FormatMessage(ResourceStrings.PiyB8qTtuS(72830), deviceId)
                    );
            }

            licArray = licFiles;
            // licDaysExc keeps only the most recent failure, and each later failure overwrites it.
            // Example with three files: file one fails to load, file two has another id, and file
            // three has the right id but no entry for the device. The loop ends holding file two's
            // id-mismatch exception, which is then thrown.
            for (int index = 0; index < licArray.Length; index++)
            {
                var licFile = licArray[index];
                try
                {
                    licenseData = (LicenseData)LoadLicenseObject(licFile);
                }
                catch (Exception ex)
                {
                    // A load failure is recorded only when throwOnError is true, so with false a
                    // bad file is skipped silently.
                    if (throwOnError) licDaysExc = new Alnotor.Licensing.LicensingException((string)FormatMessage(ResourceStrings.PiyB8qTtuS(72952), licFile), ex);
                    continue;
                }

                // Ids are compared ignoring case under the current culture, so "ABC" and "abc"
                // match. A mismatch is recorded whatever throwOnError is.
                if (CompareStrings(GetLicenseId(licenseData), licenseId, true) != 0)
                {
                    licDaysExc = new Alnotor.Licensing.LicensingException(
                            (string)FormatMessageWith(ResourceStrings.PiyB8qTtuS(73034), licenseId, GetLicenseId(licenseData)));
                    continue;
                }

                try
                {
                    // MatchesDevice can throw, for example when an entry blocks the device. The
                    // exception is kept and the scan moves on to the next file.
                    if (MatchesDevice(licenseData, deviceId, licenseId))
                    {
                        found = true;
                        break;
                    }
                } catch (Exception exc)
                {
                    licDaysExc = exc;
                }
            }
            if (found)
            {
                return licenseData;
            }
            // A recorded failure is rethrown here whatever throwOnError is. A false flag therefore
            // yields null only when nothing was recorded.
            if (licDaysExc != null) throw licDaysExc;
            if (!throwOnError)
            {
                return null;
            }
            throw new Alnotor.Licensing.MissingDeviceIdException((string)deviceId,
                (string)FormatMessage(ResourceStrings.PiyB8qTtuS(73268), deviceId));
        }

        /// <summary>
        /// Requires an existing folder with at least one matching file. Unlike ResolveLicense, the
        /// first file that fails to load throws immediately instead of being skipped.
        /// </summary>
        public static void ValidateLicenseFiles(object licenseFolder, object licenseId)
        {
            string[] licFiles;

            if (DirectoryExists(licenseFolder))
            {
                licFiles = (string[])GetFilesInDirectory(licenseFolder, ResourceStrings.PiyB8qTtuS(72810));
            }
            else
            {
                throw new Alnotor.Licensing.LicensingException((string)FormatMessage(ResourceStrings.PiyB8qTtuS(72568), licenseFolder));
            }
            if (licFiles.Length == 0)
                throw new Alnotor.Licensing.LicensingException(ResourceStrings.PiyB8qTtuS(73376));

            foreach (var lic in licFiles)
            {
                LicenseData licenseData;
                try
                {
                    licenseData = (LicenseData)LoadLicenseObject(lic);
                }
                catch (Exception ex)
                {
                    throw new Alnotor.Licensing.LicensingException((string)FormatMessage(ResourceStrings.PiyB8qTtuS(72952), lic), ex);
                }
                // An empty device id makes CheckDeviceInLicense return true once the license text
                // parses as XML, so the first file that loads and parses ends the method
                // successfully.
                if (MatchesDevice(licenseData, "", licenseId))
                {
                    return;
                }
            }
            throw new Alnotor.Licensing.LicensingException(ResourceStrings.PiyB8qTtuS(73434));
        }

        /// <summary>
        /// Parses the license's XML text and looks for device entries under the node the XPath
        /// selects. It returns true if at least one entry's trimmed text equals deviceId, ignoring
        /// case. As a side effect, the attributes of every matching entry are copied into the
        /// license.
        /// </summary>
        private static bool CheckDeviceInLicense(object license, object deviceId, object licenseId)
        {
            XmlDocument doc = new XmlDocument();
            try
            {
                // Parsing happens before the empty-device shortcut, so a license whose text is not
                // valid XML fails even when no device is checked.
                LoadXmlString(doc, GetLicenseXmlText(license));
            }
            catch (Exception ex)
            {
                throw new Alnotor.Licensing.LicensingException((string)ResourceStrings.PiyB8qTtuS(73500), ex);
            }

            // No device to check counts as a match. ValidateLicenseFiles relies on this.
            if (deviceId == null || IsEqualString(deviceId, ""))
            {
                return true;
            }

            var inputLicenseFound = false;
            XmlNode licenseNode = (XmlNode)SelectSingleXmlNode(GetDocumentElement(doc), ResourceStrings.PiyB8qTtuS(73550));
            // Without the list node, no device can match, so the result is false, not an
            // exception.
            if (licenseNode == null)
            {
                return false;
            }

            System.Collections.IEnumerator nodes = (System.Collections.IEnumerator)GetNodeListEnumerator(GetChildNodes(licenseNode));
            try
            {
                // The loop does not stop at the first match, so every matching entry is processed.
                // Two entries for the same device, with x="1" and then x="2", leave "2" in the
                // collection. A later entry carrying the blocking attribute still throws.
                while (MoveNextItem(nodes))
                {
                    var node = (XmlElement)GetCurrentItem(nodes);
                    // Element names are compared ignoring case, so other children are skipped.
                    if (CompareStrings(GetLocalName(node), ResourceStrings.PiyB8qTtuS(73592), true) != 0) continue;
                    if (CompareStrings(TrimString(GetInnerText(node)), deviceId, true) != 0) continue;
                    // The attribute value is compared ignoring case. A match throws a
                    // LicensingException naming the device before anything is copied from that
                    // entry.
                    if (HasXmlAttribute(node, ResourceStrings.PiyB8qTtuS(73608)) &&
                        CompareStrings(GetXmlAttribute(node, ResourceStrings.PiyB8qTtuS(73608)), ResourceStrings.PiyB8qTtuS(73624), true) == 0)
                    {
                        throw new Alnotor.Licensing.LicensingException((string)FormatMessage(ResourceStrings.PiyB8qTtuS(73636), deviceId));
                    }
                    inputLicenseFound = true;
                    System.Collections.IEnumerator attributes = (System.Collections.IEnumerator)GetAttributeEnumerator(GetAttributes(node));
                    try
                    {
                        while (MoveNextItem(attributes))
                        {
                            XmlAttribute att = (XmlAttribute)GetCurrentItem(attributes);
                            // Attributes with empty values are skipped, so they never overwrite an
                            // earlier value.
                            if (IsNullOrEmptyString(GetNodeValue(att))) continue;
                            ((LicenseData)license).vob9gxoti1()[(string)ToLowerString(GetNodeName(att))] = (string)GetNodeValue(att);
                        }
                    }
                    finally
                    {
                        // Disposes the enumerator when it supports IDisposable, as foreach would,
                        // even if a cast or the throw above leaves the loop early.
                        IDisposable attributesDisposable = attributes as IDisposable;
                        if (attributesDisposable != null)
                            DisposeObject(attributesDisposable);
                    }
                }
            }
            finally
            {
                // Same disposal for the outer node enumerator, which also runs when the
                // blocking-attribute exception propagates.
                IDisposable nodesDisposable = nodes as IDisposable;
                if (nodesDisposable != null)
                    DisposeObject(nodesDisposable);
            }

            return inputLicenseFound;
        }

        /// <summary>
        /// Parses the license's XML text and returns the inner text of the first node matched by
        /// the fixed prefix plus name, or null when nothing matches. The name is appended as given,
        /// so an expression that is not valid XPath makes SelectSingleNode throw.
        /// </summary>
        public static string SelectXmlValue(object license, object name)
        {
            XmlDocument doc = new XmlDocument();

            try
            {
                LoadXmlString(doc, GetLicenseXmlText(license));
            }
            catch (Exception ex)
            {
                throw new Alnotor.Licensing.LicensingException((string)ResourceStrings.PiyB8qTtuS(73500), ex);
            }

            XmlNode hidNode = (XmlNode)SelectSingleXmlNode(GetDocumentElement(doc), ConcatStrings(ResourceStrings.PiyB8qTtuS(73738), name));
            if (hidNode != null)
                return (string)GetInnerText(hidNode);

            return null;
        }

        /// <summary>
        /// Encrypts the text with Rijndael under the given key and IV, in its default CBC mode with
        /// PKCS7 padding. The StreamWriter's default UTF-8 encoding converts the text to bytes.
        /// </summary>
        private static byte[] EncryptString(object text, object key, object iv)
        {
            var bytes = new byte[] { };

            MemoryStream memoryStream = null;
            CryptoStream cryptoStream = null;
            StreamWriter writer = null;
            RijndaelManaged rijndael = null;
            ICryptoTransform encryptor;

            // Empty text is rejected as well as null, both with ArgumentNullException.
            if ((object)text == null || GetStringLength(text) <= 0)

                throw new System.ArgumentNullException((string)ResourceStrings.PiyB8qTtuS(73766));

            if ((object)key == null || ((System.Array)key).Length <= 0)

                throw new System.ArgumentNullException((string)ResourceStrings.PiyB8qTtuS(73788));

            if ((object)iv == null || ((System.Array)iv).Length <= 0)

                throw new System.ArgumentNullException((string)ResourceStrings.PiyB8qTtuS(73788));
            try
            {

                rijndael = new RijndaelManaged();
                SetEncryptionKey(rijndael, key);
                SetEncryptionIv(rijndael, iv);
                encryptor = (ICryptoTransform)CreateEncryptor2(rijndael, GetEncryptionKey(rijndael), GetEncryptionIv(rijndael));

                memoryStream = new MemoryStream();
                cryptoStream = new CryptoStream((Stream)memoryStream, encryptor, CryptoStreamMode.Write);
                writer = new StreamWriter((Stream)cryptoStream);
                WriteText(writer, text);
            }
            finally
            {

                // Closing the writer first flushes its buffer and closes the CryptoStream, which
                // writes the final padded block. Reading the MemoryStream before this would miss
                // that block.
                if (writer != null)
                    CloseWriter(writer);

                if (cryptoStream != null)
                    CloseStream(cryptoStream);

                if (memoryStream != null)
                    CloseStream(memoryStream);

                if (rijndael != null)
                    ClearAlgorithm(rijndael);
            }

            // MemoryStream.ToArray still works after Close, which lets the result be read after
            // the finally block has closed every stream. If the try block throws, this line is
            // never reached.
            bytes = (byte[])ToByteArray(memoryStream);

            return bytes;
        }

        /// <summary>
        /// Reverses EncryptString: it reads through a decrypting CryptoStream and returns the whole
        /// text. A wrong key, a wrong IV or corrupted data usually surfaces as a
        /// CryptographicException from the padding check while reading.
        /// </summary>
        private static string DecryptBytes(object data, object key, object iv)
        {
            MemoryStream memoryStream = null;
            CryptoStream cryptoStream = null;
            StreamReader reader = null;
            string text = null;
            RijndaelManaged rijndael = null;
            ICryptoTransform decryptor;

            if ((object)data == null || ((System.Array)data).Length <= 0)

                throw new System.ArgumentNullException((string)ResourceStrings.PiyB8qTtuS(73798));

            if ((object)key == null || ((System.Array)key).Length <= 0)

                throw new System.ArgumentNullException((string)ResourceStrings.PiyB8qTtuS(73788));

            if ((object)iv == null || ((System.Array)iv).Length <= 0)

                throw new System.ArgumentNullException((string)ResourceStrings.PiyB8qTtuS(73788));

            try
            {
                rijndael = new RijndaelManaged();
                SetEncryptionKey(rijndael, key);
                SetEncryptionIv(rijndael, iv);
                decryptor = (ICryptoTransform)CreateDecryptor2(rijndael, GetEncryptionKey(rijndael), GetEncryptionIv(rijndael));

                memoryStream = new MemoryStream((byte[])data);
                cryptoStream = new CryptoStream((Stream)memoryStream, decryptor, CryptoStreamMode.Read);

                // StreamReader defaults to UTF-8 with byte-order-mark detection, matching the
                // StreamWriter default used when encrypting.
                reader = new StreamReader((Stream)cryptoStream);
                text = (string)ReadAllText(reader);
            }
            finally
            {

                // Closing runs in reader, crypto stream, memory stream order, and the algorithm is
                // then cleared even when reading failed.
                if (reader != null)
                    CloseReader(reader);

                if (cryptoStream != null)
                    CloseStream(cryptoStream);

                if (memoryStream != null)
                    CloseStream(memoryStream);

                if (rijndael != null)
                    ClearAlgorithm(rijndael);
            }

            return text;
        }

        /// <summary>
        /// Encrypts the value with the static key and IV and writes it as a REG_BINARY value.
        /// Registry.SetValue needs keyName to start with a valid root key name and creates the key
        /// if it is missing. Empty text throws before anything is written.
        /// </summary>
        public static void StoreLicenseInRegistry(object keyName, object valueName, object value)
        {
            var newValue = (byte[])EncryptWithRegistryKey(value, RegistryCipherKey, RegistryCipherIv);
            SetRegistryValue(keyName, valueName, newValue, Microsoft.Win32.RegistryValueKind.Binary);
        }

        public static string ReadLicenseFromRegistry(object keyName, object valueName)
        {
            // Registry.GetValue gives null for a missing key or value here. The as-cast also turns
            // a value stored as a non-binary kind into null, so all of these cases return null
            // without decrypting.
            var encryptedBytes = GetRegistryValue(keyName, valueName, null) as byte[];
            if (encryptedBytes == null) return null;
            return (string)DecryptRegistryValue(encryptedBytes, RegistryCipherKey, RegistryCipherIv);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        public LicenseHelper()
        {
            // The bootstrap call runs before the per-instance call, in that order.
            InitializeBootstrap();
            Uw42ItYkZEuRnYdoZpb(this);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal static void LoadXmlDocument(object document, object path)
        {
            ((XmlDocument)document).XmlResolver = null;
            ((XmlDocument)document).Load((string)path);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal static bool IsXmlSignatureValid(object document)
        {
            return (bool)VerifyXmlSignature(document);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal static bool IsTrue()
        {
            return (bool)true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal static bool IsFalse()
        {
            return (bool)false;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal static object GetDocumentElement(object document)
        {
            return (object)((XmlDocument)document).DocumentElement;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal static object GetChildElement(object node, object name)
        {
            // Returns the first child element with that qualified name, or null. A null node
            // throws NullReferenceException.
            return (object)((XmlNode)node)[(string)name];
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal static object GetAttributes(object node)
        {
            return (object)((XmlNode)node).Attributes;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal static object GetNamedAttribute(object attributes, object name)
        {
            // The collection indexer returns null when the attribute is absent.
            return (object)((XmlAttributeCollection)attributes)[(string)name];
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal static object GetNodeValue(object node)
        {
            return (object)((XmlNode)node).Value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal static bool IsNotEqualString(object left, object right)
        {
            // String inequality is ordinal and case-sensitive, and treats null and "" as
            // different.
            return (bool)((string)left != (string)right);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal static void LoadSignedXml(object signedXml, object element)
        {
            ((SignedXml)signedXml).LoadXml((XmlElement)element);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal static void LoadXmlString(object document, object xml)
        {
            ((XmlDocument)document).XmlResolver = null;
            ((XmlDocument)document).LoadXml((string)xml);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal static void SetKeyStoreFlags(object parameters, CspProviderFlags flags)
        {
            ((CspParameters)parameters).Flags = flags;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal static void ImportRsaKey(object algorithm, object keyXml)
        {
            ((AsymmetricAlgorithm)algorithm).FromXmlString((string)keyXml);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal static bool CheckSignatureWith(object signedXml, object key)
        {
            // Returns false when the signature value or any reference digest does not verify under
            // the key.
            return (bool)((SignedXml)signedXml).CheckSignature((AsymmetricAlgorithm)key);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal static object GetCurrentAppDomain()
        {
            return (object)System.AppDomain.CurrentDomain;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal static object GetAppDomainSetup(object domain)
        {
            return (object)((System.AppDomain)domain).SetupInformation;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal static object GetApplicationBase(object setup)
        {
            return (object)((AppDomainSetup)setup).ApplicationBase;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal static object CombinePath(object left, object right)
        {
            return (object)System.IO.Path.Combine((string)left, (string)right);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal static object LoadLicenseObject(object path)
        {
            // Routes through LoadLicense, so every caller gets signature verification before
            // parsing.
            return (object)LoadLicense(path);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal static bool IsValidLicenseFile(object path)
        {
            return (bool)VerifySignedFile(path);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal static object ParseLicense(object document)
        {
            return (object)ReadLicenseDocument(document);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal static object GetOuterXml(object node)
        {
            return (object)((XmlNode)node).OuterXml;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal static object GetKeyAttribute(object element)
        {
            return (object)ReadKeyAttribute(element);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal static bool IsNullOrEmptyString(object value)
        {
            return (bool)string.IsNullOrEmpty((string)value);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal static object GetIdAttribute(object element)
        {
            return (object)ReadIdAttribute(element);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal static bool DirectoryExists(object path)
        {
            return (bool)Directory.Exists((string)path);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal static object FormatMessage(object format, object arg)
        {
            // Formats with a single argument. A format string that refers to a higher index throws
            // FormatException.
            return (object)string.Format((string)format, arg);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal static bool IsEqualString(object left, object right)
        {
            // Ordinal equality. ResolveLicense and CheckDeviceInLicense pair it with a separate
            // null check, because null is not equal to "".
            return (bool)((string)left == (string)right);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal static object GetFilesInDirectory(object path, object pattern)
        {
            // Searches only the top directory, using the pattern's wildcard rules.
            return (object)Directory.GetFiles((string)path, (string)pattern);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal static object GetLicenseId(object license)
        {
            // Reads the license id through LicenseData's mwOeHXbaFr member, which ResolveLicense
            // compares against the requested id.
            return (object)((LicenseData)license).mwOeHXbaFr();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal static int CompareStrings(object left, object right, bool ignoreCase)
        {
            // Comparison under the current culture. Zero means equal, and a null operand sorts
            // before any string, while two nulls compare as equal.
            return (int)string.Compare((string)left, (string)right, ignoreCase);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal static object FormatMessageWith(object format, object first, object second)
        {
            return (object)string.Format((string)format, first, second);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal static bool MatchesDevice(object license, object deviceId, object licenseId)
        {
            return (bool)CheckDeviceInLicense(license, deviceId, licenseId);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal static object GetLicenseXmlText(object license)
        {
            // Reads the license XML text through LicenseData's u6UeTSCgCS member.
            // CheckDeviceInLicense and SelectXmlValue parse this text.
            return (object)((LicenseData)license).u6UeTSCgCS();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal static object SelectSingleXmlNode(object node, object xpath)
        {
            // Returns the first node matching the XPath relative to the node, or null.
            return (object)((XmlNode)node).SelectSingleNode((string)xpath);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal static object GetChildNodes(object node)
        {
            return (object)((XmlNode)node).ChildNodes;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal static object GetNodeListEnumerator(object nodes)
        {
            return (object)((XmlNodeList)nodes).GetEnumerator();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal static object GetCurrentItem(object enumerator)
        {
            return (object)((System.Collections.IEnumerator)enumerator).Current;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal static object GetLocalName(object node)
        {
            return (object)((XmlNode)node).LocalName;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal static object GetInnerText(object node)
        {
            // InnerText concatenates all descendant text, so nested markup inside a device entry
            // contributes to the compared value.
            return (object)((XmlNode)node).InnerText;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal static object TrimString(object value)
        {
            return (object)((string)value).Trim();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal static bool HasXmlAttribute(object element, object name)
        {
            return (bool)((XmlElement)element).HasAttribute((string)name);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal static object GetXmlAttribute(object element, object name)
        {
            // Returns "" when the attribute is missing, which is why callers test HasXmlAttribute
            // first.
            return (object)((XmlElement)element).GetAttribute((string)name);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal static object GetAttributeEnumerator(object attributes)
        {
            return (object)((XmlNamedNodeMap)attributes).GetEnumerator();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal static object GetNodeName(object node)
        {
            return (object)((XmlNode)node).Name;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal static object ToLowerString(object value)
        {
            // Lower-cases with the current culture, so the collection keys depend on the thread's
            // culture.
            return (object)((string)value).ToLower();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal static bool MoveNextItem(object enumerator)
        {
            return (bool)((System.Collections.IEnumerator)enumerator).MoveNext();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal static void DisposeObject(object disposable)
        {
            ((IDisposable)disposable).Dispose();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal static object ConcatStrings(object left, object right)
        {
            return (object)string.Concat((string)left, (string)right);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal static int GetStringLength(object value)
        {
            // Throws NullReferenceException for null, which is why EncryptString tests for null
            // first.
            return (int)((string)value).Length;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal static void SetEncryptionKey(object algorithm, object key)
        {
            ((SymmetricAlgorithm)algorithm).Key = (byte[])key;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal static void SetEncryptionIv(object algorithm, object iv)
        {
            ((SymmetricAlgorithm)algorithm).IV = (byte[])iv;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal static object GetEncryptionKey(object algorithm)
        {
            return (object)((SymmetricAlgorithm)algorithm).Key;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal static object GetEncryptionIv(object algorithm)
        {
            return (object)((SymmetricAlgorithm)algorithm).IV;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal static object CreateEncryptor2(object algorithm, object key, object iv)
        {
            // Builds the transform from the key and IV just assigned, read back from the algorithm
            // object.
            return (object)((SymmetricAlgorithm)algorithm).CreateEncryptor((byte[])key, (byte[])iv);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal static void WriteText(object writer, object text)
        {
            ((TextWriter)writer).Write((string)text);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal static void CloseWriter(object writer)
        {
            ((TextWriter)writer).Close();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal static void CloseStream(object stream)
        {
            ((Stream)stream).Close();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal static void ClearAlgorithm(object algorithm)
        {
            ((SymmetricAlgorithm)algorithm).Clear();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal static object ToByteArray(object stream)
        {
            // Copies the stream's contents into a new array, and works even after the stream is
            // closed.
            return (object)((MemoryStream)stream).ToArray();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal static object CreateDecryptor2(object algorithm, object key, object iv)
        {
            return (object)((SymmetricAlgorithm)algorithm).CreateDecryptor((byte[])key, (byte[])iv);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal static object ReadAllText(object reader)
        {
            return (object)((TextReader)reader).ReadToEnd();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal static void CloseReader(object reader)
        {
            ((TextReader)reader).Close();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal static object EncryptWithRegistryKey(object text, object key, object iv)
        {
            return (object)EncryptString(text, key, iv);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal static void SetRegistryValue(object keyName, object valueName, object value, Microsoft.Win32.RegistryValueKind kind)
        {
            // Writes with an explicit value kind, so the byte array is stored as binary.
            Microsoft.Win32.Registry.SetValue((string)keyName, (string)valueName, value, (Microsoft.Win32.RegistryValueKind)kind);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal static object GetRegistryValue(object keyName, object valueName, object defaultValue)
        {
            // The default is returned when the key exists but the value name does not.
            return (object)Microsoft.Win32.Registry.GetValue((string)keyName, (string)valueName, defaultValue);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal static object DecryptRegistryValue(object data, object key, object iv)
        {
            return (object)DecryptBytes(data, key, iv);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal static void InitializeBootstrap()
        {
            BootstrapHelper.IaKECGIzgjTlZ();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal static void InitializeArrayFromHandle(object array, System.RuntimeFieldHandle fieldHandle)
        {
            // Fills the array from the static data block identified by the field handle, via
            // RuntimeHelpers.InitializeArray.
            System.Runtime.CompilerServices.RuntimeHelpers.InitializeArray((System.Array)array, fieldHandle);
        }
    }
}

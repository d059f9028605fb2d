/*
 * Loads XML license files, checks their embedded XML signature against a fixed RSA public key, and
 * turns the signed content into LicenseInfo objects. A file takes this path: LoadLicenseFile calls
 * LoadVerifiedLicense, which calls VerifyFileSignature and then VerifySignature; after that the
 * same file is loaded a second time and handed to ParseLicenseXml. ValidateLicense and
 * EnsureLicensed run that path over every *.key file in a directory, then call MatchesLicense,
 * which re-parses the license's XML and copies attributes of matching entries into the license. A
 * separate pair of methods stores strings in the registry and reads them back, encrypted with
 * Rijndael under the shared static key and IV. Almost every framework call goes through a small
 * static wrapper near the end of the class, so the logic methods pass object-typed values that the
 * wrappers cast back.
 */
using System;
using System.Collections;
using System.IO;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Xml;
using Microsoft.Win32;

namespace LicenseValidation
{
    /// <summary>
    /// All members are static; the only state they share is the four static fields below.
    /// </summary>
    internal sealed class LicenseChecker
    {
        /// <summary>
        /// RSA public key, in the XML form FromXmlString accepts, imported into a fresh provider on
        /// every VerifySignature call; a license passes only if it was signed with the matching
        /// private key.
        /// </summary>
        private static readonly object PublicKeyXml;
        /// <summary>
        /// File name joined to the application base directory by LoadLicense; unlike the other
        /// fields it is not readonly, so it can be reassigned at run time.
        /// </summary>
        private static object LicenseFileName;
        /// <summary>
        /// Rijndael key shared by SaveEncryptedRegistryValue and ReadEncryptedRegistryValue; data
        /// written under one key and IV decrypts correctly only with the same pair. Its length must
        /// be 16, 24 or 32 bytes, or setting Key throws.
        /// </summary>
        private static readonly object EncryptionKey;
        /// <summary>
        /// IV paired with EncryptionKey; its length must equal the 16-byte default block size, or
        /// setting IV throws.
        /// </summary>
        private static readonly object EncryptionIv;

        // Methods
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool VerifyFileSignature(object a)
        {
            // Loads the file at path a with external resolution off and then verifies it; this
            // document is thrown away afterward, so LoadVerifiedLicense loads the file a second
            // time to parse it.
            XmlDocument document = new XmlDocument();
            LoadXmlFile(document, a);
            return VerifyXmlSignature(document);
        }
        /// <summary>
        /// Returns false before any cryptography when the root has no child element named exactly
        /// Signature, or when that child's Version attribute is missing or not the literal 2.0.
        /// Otherwise the whole root element is given to SignedXml and checked with the key from
        /// PublicKeyXml.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool VerifySignature(object a)
        {
            // The string indexer returns the first child element with that exact, case-sensitive
            // name, or null, so a missing child ends in false rather than an exception.
            XmlElement element = (XmlElement)GetChildElement(GetDocumentElement(a), "Signature");
            if (element == null)
            {
                return false;
            }
            // Absence is tested first so that the value read on the next check never comes from a
            // null node.
            if (GetNamedAttribute(GetAttributes(element), "Version") == null)
            {
                return false;
            }
            // Ordinal, case-sensitive comparison: 2.0 passes, while 2.00 or a lowercase version
            // attribute does not.
            if (NotEquals(GetNodeValue(GetNamedAttribute(GetAttributes(element), "Version")), "2.0"))
            {
                return false;
            }
            // SignedXml is created without a document and loaded from the root element; LoadXml
            // throws CryptographicException when that element is not an XML-DSig Signature
            // element, so such input escapes as an exception instead of returning false.
            SignedXml signed = new SignedXml();
            LoadSignedXml(signed, GetDocumentElement(a));
            LoadXmlString(new XmlDocument(), PublicKeyXml);
            CspParameters parameters = new CspParameters();
            // UseMachineKeyStore places the key container in the machine store instead of the user
            // profile, so the provider can be created for accounts that have no loaded profile.
            SetCspFlags(parameters, CspProviderFlags.UseMachineKeyStore);
            RSACryptoServiceProvider provider = new RSACryptoServiceProvider(parameters);
            // Only public parameters are imported, which is enough to verify a signature but not
            // to create one.
            ImportPublicKey(provider, PublicKeyXml);
            // CheckSignature validates the reference digests and the signature value against this
            // key; any change to the signed content makes it return false.
            return CheckSignature2(signed, provider);
        }
        /// <summary>
        /// Combines the current AppDomain's application base with LicenseFileName and loads that
        /// file through the verifying path. A bad signature throws CryptographicException, and a
        /// missing file throws from XmlDocument.Load.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static oRP3bkp2qaZjSFjc2f.LicenseInfo LoadLicense()
        {
            return (oRP3bkp2qaZjSFjc2f.LicenseInfo)LoadLicenseFile(CombinePath(GetApplicationBase(GetSetupInformation(GetCurrentDomain())), LicenseFileName));
        }
        /// <summary>
        /// The file is read twice: once inside IsFileSigned for the signature check, and again here
        /// so that ParseLicenseXml has a document to parse.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static oRP3bkp2qaZjSFjc2f.LicenseInfo LoadVerifiedLicense(object a)
        {
            if (!IsFileSigned(a))
            {
                throw new CryptographicException("Rejected invalid xml signature");
            }
            XmlDocument document = new XmlDocument();
            LoadXmlFile(document, a);
            return (oRP3bkp2qaZjSFjc2f.LicenseInfo)ParseLicenseXmlObject(document);
        }
        /// <summary>
        /// Takes a document that is already loaded, so the object whose signature is checked is the
        /// same object that gets parsed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static oRP3bkp2qaZjSFjc2f.LicenseInfo LoadVerifiedLicenseDocument(object a)
        {
            if (!VerifyXmlSignature(a))
            {
                throw new CryptographicException("Rejected invalid xml signature");
            }
            return (oRP3bkp2qaZjSFjc2f.LicenseInfo)ParseLicenseXmlObject(a);
        }
        /// <summary>
        /// Reads the UserID attribute of element a and falls back to the userID spelling. Attribute
        /// lookup is case-sensitive, so these are the only two spellings accepted; it returns null
        /// when neither is present.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetDeviceId(object a)
        {
            if (GetNamedAttribute(GetAttributes(a), "UserID") != null)
            {
                return (string)GetNodeValue(GetNamedAttribute(GetAttributes(a), "UserID"));
            }
            if (GetNamedAttribute(GetAttributes(a), "userID") != null)
            {
                return (string)GetNodeValue(GetNamedAttribute(GetAttributes(a), "userID"));
            }
            return null;
        }
        /// <summary>
        /// Same two-spelling lookup as GetDeviceId, applied to the Product and product attributes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetMachineId(object a)
        {
            if (GetNamedAttribute(GetAttributes(a), "Product") != null)
            {
                return (string)GetNodeValue(GetNamedAttribute(GetAttributes(a), "Product"));
            }
            if (GetNamedAttribute(GetAttributes(a), "product") != null)
            {
                return (string)GetNodeValue(GetNamedAttribute(GetAttributes(a), "product"));
            }
            return null;
        }
        /// <summary>
        /// Returns true for every argument without reading it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsLicenseAccepted(object a)
        {
            return true;
        }
        /// <summary>
        /// Walks from the root to its Signature child and then to that child's Object child, and
        /// reads three elements under Object. Missing Customer or Product elements leave empty
        /// strings. Any exception, including a missing Signature or Object step, is rethrown as
        /// InvalidOperationException with the original exception inside.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static oRP3bkp2qaZjSFjc2f.LicenseInfo ParseLicenseXml(object a)
        {
            try
            {
                object obj2 = GetChildElement(GetChildElement(GetDocumentElement(a), "Signature"), "Object");
                XmlElement x = (XmlElement)GetChildElement(obj2, "UserID");
                XmlElement element2 = (XmlElement)GetChildElement(obj2, "Customer");
                XmlElement element3 = (XmlElement)GetChildElement(obj2, "Product");
                string str = "";
                if (element2 != null)
                {
                    // The whole Customer element, including its tags and attributes, becomes the
                    // first constructor argument.
                    str = (string)GetOuterXml(element2);
                }
                string str3 = "";
                if (element3 != null)
                {
                    // GetDeviceIdObject calls GetDeviceId, so the value taken here is the Product
                    // element's UserID attribute, not a Product attribute.
                    str3 = (string)GetDeviceIdObject(element3);
                }
                string str2 = "";
                if (x != null)
                {
                    str2 = (string)GetDeviceIdObject(x);
                }
                // Falls back to the UserID element's Product attribute. If no UserID element
                // exists, x is null here, the attribute read throws, and the catch turns the error
                // into InvalidOperationException.
                if (IsEmptyString(str2))
                {
                    str2 = (string)GetMachineIdObject(x);
                }
                // Example: <UserID UserID="u1"/> and <Product UserID="p1"/> under Object give
                // LicenseInfo(customerXml, "u1", "p1").
                return new oRP3bkp2qaZjSFjc2f.LicenseInfo(str, str2, str3);
            }
            catch (Exception ex)
            {
                throw new InvalidOperationException("Cannot extract userid from xml", ex);
            }
        }
        /// <summary>
        /// Scans directory a for *.key files and returns the first license whose
        /// GetLicensedDeviceId value equals c, ignoring case, and for which MatchesLicense accepts
        /// entry name b. Flag e chooses between returning null and throwing when nothing is found.
        /// A missing directory always throws, and an error recorded during the scan is thrown even
        /// when e is false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static oRP3bkp2qaZjSFjc2f.LicenseInfo ValidateLicense(object a, object b, object c, bool e)
        {
            // Checked before b, so a missing directory throws whatever e is.
            if (!DirectoryExists(a))
            {
                throw new Alnotor.Licensing.LicensingException((string)FormatMessage(Alnotor.Resources.Strings.ErrLicenseDirectoryOrKeyFileNotFound, a));
            }
            if (b == null || AreEqual(b, ""))
            {
                if (!e)
                {
                    return null;
                }
                throw new Alnotor.Licensing.LicensingException("License folder is found but is empty");
            }
            // With a three-letter extension pattern, Directory.GetFiles also matches longer
            // extensions that start with it, such as a.keys. The framework does not fix the order
            // of the results, so when several files match, which one wins is not fixed.
            string[] strArray = (string[])GetFilesInDirectory(a, "*.key");
            if (strArray.Length == 0)
            {
                if (!e)
                {
                    return null;
                }
                throw new Alnotor.Licensing.MissingDeviceIdException((string)b, (string)FormatMessage(Alnotor.Resources.Strings.ErrProductKeyNotFound, b));
            }
            bool flag2 = false;
            oRP3bkp2qaZjSFjc2f.LicenseInfo license = null;
            // Holds only the latest failure, because each new failure replaces the previous one.
            // Example: file 1 is unreadable with e true and file 2 belongs to another device, so
            // the device-mismatch exception is the one thrown.
            Exception error = null;
            for (int index = 0; index < strArray.Length; index++)
            {
                string Filename = strArray[index];
                try
                {
                    license = (oRP3bkp2qaZjSFjc2f.LicenseInfo)LoadLicenseFile(Filename);
                }
                catch (Exception ex2)
                {
                    // Read failures are recorded only when e is true; with e false an unreadable
                    // file is skipped without a trace.
                    if (e)
                    {
                        error = new Alnotor.Licensing.LicensingException((string)FormatMessage(Alnotor.Resources.Strings.ErrLicenseCenot_be_read, Filename), ex2);
                    }
                    continue;
                }
                // Culture-aware, case-insensitive comparison; the entry match runs only for
                // licenses whose device value equals c.
                if (CompareStrings(GetLicensedDeviceId(license), c, true) == 0)
                {
                    try
                    {
                        // A false result without an exception records nothing, so a license for
                        // the right device that lacks entry b can lead to the null or
                        // MissingDeviceIdException outcome below.
                        if (MatchesLicenseEntry(license, b, c))
                        {
                            flag2 = true;
                            break;
                        }
                    }
                    catch (Exception ex3)
                    {
                        error = ex3;
                    }
                }
                else
                {
                    // Recorded even when e is false, so a directory that holds only keys for other
                    // devices throws instead of returning null.
                    error = new Alnotor.Licensing.LicensingException((string)FormatMessageWithTwoArgs(Alnotor.Resources.Strings.ErrProductKeyFileParsingError, c, GetLicensedDeviceId(license)));
                }
            }
            // license is reassigned on every pass, so it is returned only after the break above,
            // while it still holds the matching file's data.
            if (flag2)
            {
                return license;
            }
            if (error != null)
            {
                throw error;
            }
            if (!e)
            {
                return null;
            }
            throw new Alnotor.Licensing.MissingDeviceIdException((string)b, (string)FormatMessage("License is missing in this directory", b));
        }
        /// <summary>
        /// Requires the directory to exist and to hold at least one *.key file. Unlike
        /// ValidateLicense, the first file that fails to load or verify stops the whole check with
        /// LicensingException. Each license is passed to MatchesLicense with an empty entry name,
        /// which makes MatchesLicense return true as soon as the license's XML parses. The method
        /// therefore returns at the first file that loads, verifies and parses.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void EnsureLicensed(object a, object b)
        {
            if (!DirectoryExists(a))
            {
                throw new Alnotor.Licensing.LicensingException((string)FormatMessage(Alnotor.Resources.Strings.ErrLicenseDirectoryOrKeyFileNotFound, a));
            }
            object obj2 = GetFilesInDirectory(a, "*.key");
            if (((Array)obj2).Length == 0)
            {
                throw new Alnotor.Licensing.LicensingException(Alnotor.Resources.Strings.ErrLicenseDirectoryIsEmpty);
            }
            string[] strArray = (string[])obj2;
            for (int index = 0; index < strArray.Length; index++)
            {
                string Filename = strArray[index];
                oRP3bkp2qaZjSFjc2f.LicenseInfo license;
                try
                {
                    license = (oRP3bkp2qaZjSFjc2f.LicenseInfo)LoadLicenseFile(Filename);
                }
                catch (Exception ex)
                {
                    throw new Alnotor.Licensing.LicensingException((string)FormatMessage(Alnotor.Resources.Strings.ErrLicenseCenot_be_read, Filename), ex);
                }
                if (MatchesLicenseEntry(license, "", b))
                {
                    return;
                }
            }
            throw new Alnotor.Licensing.LicensingException("No matching license found");
        }
        /// <summary>
        /// Re-parses the XML text held by license a. Under /Signature/Object it looks for child
        /// elements named Signature, in any case, whose trimmed text equals b, ignoring case. All
        /// children are scanned, so each matching entry copies its attributes in turn.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool MatchesLicense(object a, object b, object c)
        {
            XmlDocument document = new XmlDocument();
            try
            {
                // Any parse failure is reported as LicensingException with the framework exception
                // inside.
                LoadXmlString(document, GetLicenseXml(a));
            }
            catch (Exception ex3)
            {
                throw new Alnotor.Licensing.LicensingException(Alnotor.Resources.Strings.ErrLicenseCannotInit, ex3);
            }
            // A null or empty entry name accepts the license once its XML parses, without looking
            // at any entry; EnsureLicensed relies on this by passing an empty string.
            if (b == null || AreEqual(b, ""))
            {
                return true;
            }
            bool flag = false;
            // The path is absolute, so the document's root element must itself be named Signature
            // and have an Object child; otherwise node is null and the method returns false.
            XmlNode node = (XmlNode)SelectSingleXmlNode(GetDocumentElement(document), "/Signature/Object");
            if (node == null)
            {
                return flag;
            }
            IEnumerator enumerator = (IEnumerator)GetNodeListEnumerator(GetChildNodes(node));
            try
            {
                while (AdvanceEnumerator(enumerator))
                {
                    XmlElement element = (XmlElement)GetEnumeratorCurrent(enumerator);
                    // Both comparisons are culture-aware and ignore case, so <signature> Pro
                    // </signature> matches b = "PRO" after trimming.
                    if (CompareStrings(GetLocalName(element), "Signature", true) == 0 && CompareStrings(TrimString(GetInnerText(element)), b, true) == 0)
                    {
                        // HasAttribute is case-sensitive, so only a lowercase version attribute
                        // equal to 2.0 triggers the version-mismatch exception, even after other
                        // entries have matched.
                        if (HasXmlAttribute(element, "version") && CompareStrings(GetXmlAttribute(element, "version"), "2.0", true) == 0)
                        {
                            throw new Alnotor.Licensing.LicensingException((string)FormatMessage(Alnotor.Resources.Strings.ErrLicenseVersionMismatch, b));
                        }
                        flag = true;
                        IEnumerator attributes = (IEnumerator)GetAttributeEnumerator(GetAttributes(element));
                        try
                        {
                            while (AdvanceEnumerator(attributes))
                            {
                                XmlAttribute attribute = (XmlAttribute)GetEnumeratorCurrent(attributes);
                                // Attributes with empty values are never written.
                                if (IsEmptyString(GetNodeValue(attribute)))
                                {
                                    continue;
                                }
                                ((oRP3bkp2qaZjSFjc2f.LicenseInfo)a).hhp8QLNkEG()[(string)ToLowerText(GetNodeName(attribute))] = (string)GetNodeValue(attribute);
                            }
                        }
                        finally
                        {
                            // Disposes the attribute enumerator if it implements IDisposable, as
                            // foreach would, even when the loop body throws.
                            IDisposable disposable = attributes as IDisposable;
                            if (disposable != null)
                            {
                                DisposeObject(disposable);
                            }
                        }
                    }
                }
            }
            finally
            {
                IDisposable enumerator2 = enumerator as IDisposable;
                if (enumerator2 != null)
                {
                    DisposeObject(enumerator2);
                }
            }
            return flag;
        }
        /// <summary>
        /// Parses license a's XML and returns the inner text of the first node at
        /// /Signature/Object/ followed by b, or null when there is none. Example: b = "Customer"
        /// selects /Signature/Object/Customer and returns all of its text content joined together.
        /// Because b is appended unchanged, it is read as XPath, and malformed input makes
        /// SelectSingleNode throw XPathException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ReadXmlNodeText(object a, object b)
        {
            XmlDocument document = new XmlDocument();
            try
            {
                LoadXmlString(document, GetLicenseXml(a));
            }
            catch (Exception ex)
            {
                throw new Alnotor.Licensing.LicensingException(Alnotor.Resources.Strings.ErrLicenseCannotInit, ex);
            }
            XmlNode node = (XmlNode)SelectSingleXmlNode(GetDocumentElement(document), ConcatStrings("/Signature/Object/", b));
            if (node == null)
            {
                return null;
            }
            return (string)GetInnerText(node);
        }
        /// <summary>
        /// Encrypts string a with Rijndael under key b and IV c and returns the ciphertext. The
        /// text goes through a StreamWriter, UTF-8 without a BOM, into a CryptoStream over a
        /// MemoryStream. The defaults are CBC with PKCS7 padding, so the five characters of hello
        /// become one 16-byte block, and 16 ASCII characters become 32 bytes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static byte[] EncryptText(object a, object b, object c)
        {
            // An empty string is rejected as well as null, so empty text can never be encrypted
            // here.
            if (a == null || GetStringLength(a) <= 0)
            {
                throw new ArgumentNullException("aesKey");
            }
            if (b == null || ((Array)b).Length == 0)
            {
                throw new ArgumentNullException("aeskeyOrIV");
            }
            if (c == null || ((Array)c).Length == 0)
            {
                throw new ArgumentNullException("aeskeyOrIV");
            }
            MemoryStream ms = null;
            CryptoStream stream = null;
            StreamWriter writer = null;
            RijndaelManaged rijndaelManaged = null;
            try
            {
                rijndaelManaged = new RijndaelManaged();
                // The setters check lengths: the key must be 16, 24 or 32 bytes and the IV must be
                // 16 bytes, otherwise CryptographicException is thrown.
                SetKey(rijndaelManaged, b);
                SetIv(rijndaelManaged, c);
                ICryptoTransform transform = (ICryptoTransform)CreateEncryptor2(rijndaelManaged, GetKey(rijndaelManaged), GetIv(rijndaelManaged));
                ms = new MemoryStream();
                stream = new CryptoStream(ms, transform, CryptoStreamMode.Write);
                writer = new StreamWriter(stream);
                WriteText(writer, a);
            }
            finally
            {
                // Closing the writer flushes it and makes the CryptoStream write its final padded
                // block, so the ciphertext is complete only after this block; that is why ToArray
                // runs afterward. Closing the MemoryStream first would make that final write fail.
                if (writer != null)
                {
                    CloseWriter(writer);
                }
                if (stream != null)
                {
                    CloseStream(stream);
                }
                if (ms != null)
                {
                    CloseStream(ms);
                }
                if (rijndaelManaged != null)
                {
                    // Clear releases the resources held by the algorithm instance.
                    ClearAlgorithm(rijndaelManaged);
                }
            }
            return (byte[])ToByteArray(ms);
        }
        /// <summary>
        /// Inverse of EncryptText: a is the ciphertext, b the key and c the IV. The plaintext is
        /// decoded as UTF-8 unless a byte order mark indicates another encoding.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string DecryptText(object a, object b, object c)
        {
            if (a == null || ((Array)a).Length == 0)
            {
                throw new ArgumentNullException("aesIV");
            }
            if (b == null || ((Array)b).Length == 0)
            {
                throw new ArgumentNullException("aeskeyOrIV");
            }
            if (c == null || ((Array)c).Length == 0)
            {
                throw new ArgumentNullException("aeskeyOrIV");
            }
            MemoryStream ms = null;
            CryptoStream stream = null;
            StreamReader reader = null;
            RijndaelManaged rijndaelManaged = null;
            string text1 = null;
            try
            {
                rijndaelManaged = new RijndaelManaged();
                SetKey(rijndaelManaged, b);
                SetIv(rijndaelManaged, c);
                ICryptoTransform transform = (ICryptoTransform)CreateDecryptor2(rijndaelManaged, GetKey(rijndaelManaged), GetIv(rijndaelManaged));
                ms = new MemoryStream((byte[])a);
                stream = new CryptoStream(ms, transform, CryptoStreamMode.Read);
                reader = new StreamReader(stream);
                // Reading to the end makes the CryptoStream process and strip the padding of the
                // last block; a wrong key or IV usually shows up here as CryptographicException.
                text1 = (string)ReadToEnd2(reader);
            }
            finally
            {
                if (reader != null)
                {
                    CloseReader(reader);
                }
                if (stream != null)
                {
                    CloseStream(stream);
                }
                if (ms != null)
                {
                    CloseStream(ms);
                }
                if (rijndaelManaged != null)
                {
                    ClearAlgorithm(rijndaelManaged);
                }
            }
            return text1;
        }
        /// <summary>
        /// Encrypts text c with the class-wide key and IV and stores it as a binary value named b
        /// under the full key path a. Registry.SetValue creates the key when it is missing. It
        /// throws ArgumentException when a does not begin with a valid root name such as
        /// HKEY_CURRENT_USER.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SaveEncryptedRegistryValue(object a, object b, object c)
        {
            byte[] buffer = (byte[])EncryptValue(c, EncryptionKey, EncryptionIv);
            SetRegistryValue(a, b, buffer, RegistryValueKind.Binary);
        }
        /// <summary>
        /// Counterpart of SaveEncryptedRegistryValue. A missing key, a missing value, or a value of
        /// a non-binary kind all leave array null, and the method returns null instead of throwing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ReadEncryptedRegistryValue(object a, object b)
        {
            byte[] array = GetRegistryValue(a, b, null) as byte[];
            if (array == null)
            {
                return null;
            }
            return (string)DecryptValue(array, EncryptionKey, EncryptionIv);
        }
        /// <summary>
        /// Setting XmlResolver to null before Load stops the document from fetching external DTDs
        /// or entities that the file references.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void LoadXmlFile(object a, object b)
        {
            ((XmlDocument)a).XmlResolver = null;
            ((XmlDocument)a).Load((string)b);
        }
        /// <summary>
        /// Passes the document straight to VerifySignature, so the rules there decide the result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool VerifyXmlSignature(object a)
        {
            return VerifySignature(a);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDocumentElement(object a)
        {
            return ((XmlDocument)a).DocumentElement;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetChildElement(object a, object b)
        {
            // Returns the first child element with that name, or null; the match is
            // case-sensitive.
            return ((XmlNode)a)[(string)b];
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetAttributes(object a)
        {
            // Attributes is null for nodes that are not elements, such as text nodes.
            return ((XmlNode)a).Attributes;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetNamedAttribute(object a, object b)
        {
            return ((XmlAttributeCollection)a)[(string)b];
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetNodeValue(object a)
        {
            return ((XmlNode)a).Value;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool NotEquals(object a, object b)
        {
            return (string)a != (string)b;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void LoadSignedXml(object a, object b)
        {
            ((SignedXml)a).LoadXml((XmlElement)b);
        }
        /// <summary>
        /// Same external-resolution setting as LoadXmlFile, applied to XML held in a string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void LoadXmlString(object a, object b)
        {
            ((XmlDocument)a).XmlResolver = null;
            ((XmlDocument)a).LoadXml((string)b);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCspFlags(object a, CspProviderFlags b)
        {
            ((CspParameters)a).Flags = b;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ImportPublicKey(object a, object b)
        {
            ((AsymmetricAlgorithm)a).FromXmlString((string)b);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CheckSignature2(object a, object b)
        {
            return ((SignedXml)a).CheckSignature((AsymmetricAlgorithm)b);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCurrentDomain()
        {
            return AppDomain.CurrentDomain;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSetupInformation(object a)
        {
            return ((AppDomain)a).SetupInformation;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetApplicationBase(object a)
        {
            return ((AppDomainSetup)a).ApplicationBase;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CombinePath(object a, object b)
        {
            // Path.Combine returns b alone when b is rooted, so an absolute LicenseFileName
            // ignores the application base.
            return Path.Combine((string)a, (string)b);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object LoadLicenseFile(object a)
        {
            // Always goes through signature verification, so callers of LoadLicenseFile either get
            // a parsed license or an exception.
            return LoadVerifiedLicense(a);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsFileSigned(object a)
        {
            return VerifyFileSignature(a);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ParseLicenseXmlObject(object a)
        {
            return ParseLicenseXml(a);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetOuterXml(object a)
        {
            return ((XmlNode)a).OuterXml;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDeviceIdObject(object a)
        {
            return GetDeviceId(a);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsEmptyString(object a)
        {
            return string.IsNullOrEmpty((string)a);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetMachineIdObject(object a)
        {
            return GetMachineId(a);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool DirectoryExists(object a)
        {
            return Directory.Exists((string)a);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object FormatMessage(object a, object b)
        {
            // One-argument string.Format; a format string with a placeholder above {0} throws
            // FormatException.
            return string.Format((string)a, b);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool AreEqual(object a, object b)
        {
            return (string)a == (string)b;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFilesInDirectory(object a, object b)
        {
            return Directory.GetFiles((string)a, (string)b);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLicensedDeviceId(object a)
        {
            // ValidateLicense compares this result with the requested value c after CompareStrings
            // casts it to string.
            return ((oRP3bkp2qaZjSFjc2f.LicenseInfo)a).llZAZQ2B7x();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int CompareStrings(object a, object b, bool c)
        {
            // string.Compare with ignoreCase uses the current culture, so results can differ
            // between cultures, for example for dotted and dotless i.
            return string.Compare((string)a, (string)b, c);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object FormatMessageWithTwoArgs(object a, object b, object c)
        {
            return string.Format((string)a, b, c);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool MatchesLicenseEntry(object a, object b, object c)
        {
            return MatchesLicense(a, b, c);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLicenseXml(object a)
        {
            // Supplies the XML text that MatchesLicense and ReadXmlNodeText parse again.
            return ((oRP3bkp2qaZjSFjc2f.LicenseInfo)a).WkSAW0OvA4();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SelectSingleXmlNode(object a, object b)
        {
            // Evaluates b as XPath and returns the first matching node, or null.
            return ((XmlNode)a).SelectSingleNode((string)b);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetChildNodes(object a)
        {
            return ((XmlNode)a).ChildNodes;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetNodeListEnumerator(object a)
        {
            return ((XmlNodeList)a).GetEnumerator();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetEnumeratorCurrent(object a)
        {
            return ((IEnumerator)a).Current;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLocalName(object a)
        {
            return ((XmlNode)a).LocalName;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetInnerText(object a)
        {
            return ((XmlNode)a).InnerText;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object TrimString(object a)
        {
            return ((string)a).Trim();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool HasXmlAttribute(object a, object b)
        {
            return ((XmlElement)a).HasAttribute((string)b);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetXmlAttribute(object a, object b)
        {
            return ((XmlElement)a).GetAttribute((string)b);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetAttributeEnumerator(object a)
        {
            return ((XmlNamedNodeMap)a).GetEnumerator();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetNodeName(object a)
        {
            return ((XmlNode)a).Name;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ToLowerText(object a)
        {
            // ToLower uses the current culture; MatchesLicense uses this to build its attribute
            // keys.
            return ((string)a).ToLower();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool AdvanceEnumerator(object a)
        {
            return ((IEnumerator)a).MoveNext();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DisposeObject(object a)
        {
            ((IDisposable)a).Dispose();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConcatStrings(object a, object b)
        {
            return string.Concat((string)a, (string)b);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetStringLength(object a)
        {
            return ((string)a).Length;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetKey(object a, object b)
        {
            ((SymmetricAlgorithm)a).Key = (byte[])b;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetIv(object a, object b)
        {
            ((SymmetricAlgorithm)a).IV = (byte[])b;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetKey(object a)
        {
            return ((SymmetricAlgorithm)a).Key;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetIv(object a)
        {
            return ((SymmetricAlgorithm)a).IV;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CreateEncryptor2(object a, object b, object c)
        {
            return ((SymmetricAlgorithm)a).CreateEncryptor((byte[])b, (byte[])c);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void WriteText(object a, object b)
        {
            ((TextWriter)a).Write((string)b);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CloseWriter(object a)
        {
            ((TextWriter)a).Close();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CloseStream(object a)
        {
            ((Stream)a).Close();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearAlgorithm(object a)
        {
            ((SymmetricAlgorithm)a).Clear();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ToByteArray(object a)
        {
            // ToArray still works after the MemoryStream has been closed, which EncryptText
            // depends on.
            return ((MemoryStream)a).ToArray();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CreateDecryptor2(object a, object b, object c)
        {
            return ((SymmetricAlgorithm)a).CreateDecryptor((byte[])b, (byte[])c);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ReadToEnd2(object a)
        {
            // Reads until end of stream, which forces the CryptoStream to finish the last block
            // and remove its padding.
            return ((TextReader)a).ReadToEnd();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CloseReader(object a)
        {
            ((TextReader)a).Close();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object EncryptValue(object a, object b, object c)
        {
            return EncryptText(a, b, c);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetRegistryValue(object a, object b, object c, RegistryValueKind e)
        {
            Registry.SetValue((string)a, (string)b, c, e);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetRegistryValue(object a, object b, object c)
        {
            return Registry.GetValue((string)a, (string)b, c);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object DecryptValue(object a, object b, object c)
        {
            return DecryptText(a, b, c);
        }
    }
}

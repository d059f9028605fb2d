/*
 * Checks XML license files signed with an embedded RSA public key and turns their contents into
 * LicensingInfo objects. It also stores strings in the registry, encrypted with a fixed Rijndael
 * key and vector. Every loading entry point (by path, by XmlDocument, or license.xml in the
 * application folder) verifies the signature first and only then calls ParseLicenseXml.
 * ParseLicenseXml takes the application name, the hasp code and the licenseData subtree from the
 * signed Object element. SimpleCheckLicense and CheckCommonLicense scan a folder for lic*.xml
 * files and pass each parsed result to CheckLicensingInfo. CheckLicensingInfo matches the product
 * name and, when an id is given, a reader entry. GetLicenseDataValue later reads single values
 * from the same licenseData text.
 */
using System;
using System.Xml;
using System.Security.Cryptography.Xml;
using System.Security.Cryptography;
using System.IO;

namespace Alnotor.Licensing
{
	/// <summary>
	/// All members are static; the class keeps no state beyond the key material and the default
	/// file name below.
	/// </summary>
	internal sealed class LicenseManager
	{
        /// <summary>
        /// XML-DSig KeyInfo block with the RSA modulus and exponent; VerifyLicense hands this whole
        /// string to FromXmlString to build the verifying key.
        /// </summary>
        private static readonly string publicKey = @"<KeyInfo>
				<KeyValue xmlns=""http://www.w3.org/2000/09/xmldsig#"">
					<RSAKeyValue>
						<Modulus>xu/PeAH8TCctC1El2xg5WZ/fApSJiyDFe88oCEUUY1QITm8H9xJ3gPFaF+xljzKch/SZVnKrW62Er9P7DPQObUvAOf/BkE2gR25C4YoyW7j9WNxWw1jH9Vf+xkiXRMlty2SlD1TWXI7nlxzgJ0+p6S2KVtFJvMaslyzs2YOoziU=</Modulus>
						<Exponent>AQAB</Exponent>
					</RSAKeyValue>
				</KeyValue>
			</KeyInfo>";

        /// <summary>
        /// Relative file name, resolved against the application base directory by the parameterless
        /// GetLicensingInfo.
        /// </summary>
        private static String licenseFile = @"license.xml";

        #region static RijndaelManaged parameters
        /// <summary>
        /// 32-byte key shared by WriteEncryptedInfo and ReadEncryptedInfo; a stored value can only
        /// be read back with the same key and vector, so changing either leaves existing registry
        /// values undecryptable.
        /// </summary>
        static readonly byte[] rndlKey = {
					0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00,
					0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };

        /// <summary>
        /// 16 bytes, matching Rijndael's default 128-bit block size; the IV setter rejects any
        /// other length.
        /// </summary>
        static readonly byte[] rndlVector = {
					0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };

        #endregion

        /// <summary>
		/// Проверка подписи лицензии
		/// </summary>
		/// <param name="licenseFilePath">путь к файлу лицензии</param>
		/// <returns>результат проверки</returns>
        public static bool VerifyLicense(string licenseFilePath)
        {
            XmlDocument xmlLicense = new XmlDocument();
            // With no resolver, Load does not fetch external DTDs or entities referenced by the
            // file.
            xmlLicense.XmlResolver = null;
            xmlLicense.Load(licenseFilePath);

            return VerifyLicense(xmlLicense);
        }

        /// <summary>
        /// Проверка подписи лицензии
        /// </summary>
        /// <param name="xmlLicense">xml-документ лицензии</param>
        /// <returns>результат проверки</returns>
        public static bool VerifyLicense(XmlDocument xmlLicense)
        {
            //ищем объект с id License, он именно там
            XmlElement xObject = xmlLicense.DocumentElement["Object"];
            // A root without a direct child named Object whose Id is exactly "License"
            // (case-sensitive) gives false rather than an exception; the element indexer looks
            // only at immediate children, so a deeper Object is not found.
            if (xObject == null || xObject.Attributes["Id"] == null || xObject.Attributes["Id"].Value != "License")
            {
                return false;
            }

            SignedXml signedXml = new SignedXml();
            // The document root itself must be the Signature element, with the Object inside it;
            // SignedXml.LoadXml throws CryptographicException for any other root instead of
            // returning false.
            signedXml.LoadXml(xmlLicense.DocumentElement);

            XmlDocument publicKeyDoc = new XmlDocument();
            publicKeyDoc.LoadXml(publicKey);

            CspParameters cspparams = new CspParameters();
            // The machine key store means the provider does not need a loaded user profile, which
            // matters when running under a service account.
            cspparams.Flags = CspProviderFlags.UseMachineKeyStore;

            RSACryptoServiceProvider rsaKey = new RSACryptoServiceProvider(cspparams);
            // Only the public half is imported, so this provider can verify signatures but not
            // create them.
            rsaKey.FromXmlString(publicKey);

            // CheckSignature recomputes every Reference digest and checks the signature value
            // against this key; any change to the referenced content makes it return false.
            return signedXml.CheckSignature(rsaKey);
        }

        /// <summary>
        /// Получить данные из документа лицензии
        /// </summary>
        /// <returns>данные из документа лицензии</returns>
        public static LicensingInfo GetLicensingInfo()
        {
            // ApplicationBase is the folder the AppDomain was started from, not the working
            // directory, so the path does not depend on where the process was launched.
            String licenseFilePath = Path.Combine(AppDomain.CurrentDomain.SetupInformation.ApplicationBase, licenseFile);
            return GetLicensingInfo(licenseFilePath);
        }

        /// <summary>
        /// Чтение данных из файла лицензии
        /// </summary>
        /// <param name="licenseFilePath">путь к файлу лицензии</param>
        /// <returns>данные из документа лицензии</returns>
        public static LicensingInfo GetLicensingInfo(string licenseFilePath)
        {
            // A bad signature becomes CryptographicException here, while a missing file or
            // malformed XML surfaces earlier as the exception thrown by XmlDocument.Load.
            if (!VerifyLicense(licenseFilePath))
            {
                throw new CryptographicException("Лицензия не подтверждена.");
            }

            XmlDocument xmlLicense = new XmlDocument();
            xmlLicense.XmlResolver = null;
            xmlLicense.Load(licenseFilePath);

            return ParseLicenseXml(xmlLicense);
        }

        /// <summary>
        /// Чтение данных из xml-документа лицензии
        /// </summary>
        /// <param name="licenseDoc">xml-документ</param>
        /// <returns>данные из документа лицензии</returns>
        public static LicensingInfo GetLicensingInfo(XmlDocument licenseDoc)
        {
            // Unlike the path overload, the caller's document is verified and parsed as the same
            // in-memory object, with no second read.
            if (!VerifyLicense(licenseDoc))
            {
                throw new CryptographicException("Лицензия не подтверждена.");
            }

            return ParseLicenseXml(licenseDoc);
        }

        /// <summary>
        /// Получить значение из атрибута Value указаного элемента
        /// </summary>
        /// <param name="elmnt">элемент, у которого хотим получить значение</param>
        /// <returns>значение</returns>
        private static string GetLicElmntValue(XmlElement elmnt)
        {
            // Throws NullReferenceException when the element has no Value attribute;
            // ParseLicenseXml wraps that in InvalidOperationException.
            return elmnt.Attributes["Value"].Value;
        }

        /// <summary>
        /// Проерка кода в хаспе
        /// </summary>
        /// <param name="licInfo">информация о лицензии</param>
        /// <returns>результат проверки</returns>
        public static bool VerifyHaspCode(LicensingInfo licInfo)
        {
            return true;
        }

        /// <summary>
        /// Reads Object/license under the root. application and haspCode give their Value
        /// attributes, and licenseData gives its whole OuterXml. Any of the three that is absent
        /// becomes an empty string. A missing Object or license element, or a missing Value
        /// attribute, ends as InvalidOperationException. Example: &lt;application Value="X"/&gt;
        /// with no haspCode yields ("&lt;licenseData…&gt;", "X", "") as the constructor arguments.
        /// </summary>
        private static LicensingInfo ParseLicenseXml(XmlDocument licenseDoc)
        {
            try
            {
                XmlElement xLicense = (XmlElement)licenseDoc.DocumentElement["Object"]["license"];
                XmlElement xApp = (XmlElement)xLicense["application"];
                XmlElement xLInfo = (XmlElement)xLicense["licenseData"];
                XmlElement xHasp = (XmlElement)xLicense["haspCode"];
                String licData = "";
                // OuterXml keeps the licenseData element's own tags, so the stored string has a
                // single root and can later be loaded on its own by XmlDocument.LoadXml.
                if (xLInfo != null) licData = xLInfo.OuterXml;
                String haspCode = "";
                if (xHasp != null) haspCode = GetLicElmntValue(xHasp);
                String reqParam = "";
                if (xApp != null) reqParam = GetLicElmntValue(xApp);

                return new LicensingInfo(licData, reqParam, haspCode);
            }
            catch (Exception ex)
            {
                throw new InvalidOperationException("Cannot parse license xml.", ex);
            }
        }

        /// <summary>
        /// Returns the LicensingInfo of the first lic*.xml file whose product matches and whose
        /// reader list contains terminalId unbanned. throwException only chooses between throwing
        /// and returning null for four cases: an empty id, no files, an unloadable file, or no
        /// match. A missing folder always throws, and the LicensingException thrown inside
        /// CheckLicensingInfo (wrong product, banned reader, unreadable licenseData) propagates
        /// either way.
        /// </summary>
        public static LicensingInfo SimpleCheckLicense(string licenseFolder, string terminalId, string productName, bool throwException)
        {
            if (!Directory.Exists(licenseFolder))
                throw new LicensingException(String.Format("Папка лицензий не найдена по пути '{0}'.", licenseFolder));

            if (terminalId == null || terminalId == "")
            {
                if (throwException)
                    throw new LicensingException("Не удалось получить идентификатор считывателя. Невозможно проверить лицензию.");
                else
                    return null;
            }

            // The three-letter extension in the pattern also matches longer extensions that start
            // with xml on Windows, and GetFiles returns files in no guaranteed order, so the file
            // tried first is not fixed.
            string[] licFiles = Directory.GetFiles(licenseFolder, "lic*.xml");
            if (licFiles.Length == 0)
            {
                if (throwException)
                    throw new MissingDeviceIdException(terminalId, String.Format("Не найдена лицензия для считывателя с идентификатором '{0}'", terminalId));
                else
                    return null;
            }

            bool found = false;
            LicensingInfo licInfo = null;
            foreach (string fileName in licFiles)
            {
                try
                {
                    // Any failure here, whether a missing file, bad XML or a bad signature, ends
                    // the whole scan instead of moving on to the next file.
                    licInfo = LicenseManager.GetLicensingInfo(fileName);
                }
                catch (Exception ex)
                {
                    if (throwException)
                        throw new LicensingException(String.Format("Не удалось загрузить файл лицензии {0}.", fileName), ex);
                    else
                        return null;
                }

                // This call sits outside the try block, so its exceptions are not turned into a
                // null result; on a match it has also filled licInfo.TerminalOptions with the
                // reader's attributes.
                if (CheckLicensingInfo(licInfo, terminalId, productName))
                {
                    found = true;
                    break;
                }
            }

            if (!found)
            {
                if (throwException)
                    throw new MissingDeviceIdException(terminalId, String.Format("Лицензия не содержит идентификатор считывателя '{0}'", terminalId));
                else
                    return null;
            }

            // The loop breaks on the first match, so licInfo is that file's data rather than the
            // last one loaded.
            return licInfo;
        }

        /// <summary>
        /// Succeeds without a return value once a signed lic*.xml file names productName; every
        /// failure ends as LicensingException, including an unloadable file met before a suitable
        /// one.
        /// </summary>
        public static void CheckCommonLicense(string licenseFolder, string productName)
        {
            if (!Directory.Exists(licenseFolder))
                throw new LicensingException(String.Format("Папка лицензий не найдена по пути '{0}'.", licenseFolder));

            string[] licFiles = Directory.GetFiles(licenseFolder, "lic*.xml");
            if (licFiles.Length == 0)
                throw new LicensingException("Файлы лицензий отсутствют.");

            foreach (string fileName in licFiles)
            {
                LicensingInfo licInfo;
                try
                {
                    licInfo = LicenseManager.GetLicensingInfo(fileName);
                }
                catch (Exception ex)
                {
                    throw new LicensingException(String.Format("Не удалось загрузить файл лицензии {0}.", fileName), ex);
                }

                // With an empty terminal id, CheckLicensingInfo returns true once the product
                // matches and throws when it does not.
                if (CheckLicensingInfo(licInfo, "", productName))
                    return;
            }

            throw new LicensingException("Подходящая лицензия не найдена.");
        }

        private static bool CheckLicensingInfo(LicensingInfo licInfo, string terminalId, string productName)
        {
            // Product names are compared ignoring case, so "App" matches "APP"; a mismatch throws
            // instead of returning false.
            if (String.Compare(licInfo.Application, productName, true) != 0)
            {
                throw new LicensingException(String.Format("Лицензия предназначена для другого продукта. Требуется лицензия для '{0}', текущая лицензия предназначена для '{1}'", productName, licInfo.Application));
            }

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            // licenseData must parse even when no reader is checked, so an empty string
            // (licenseData absent from the file) fails here.
            try { doc.LoadXml(licInfo.LicenseData); }
            catch (Exception ex) { throw new LicensingException("Неверный файл лицензии.", ex); }

            bool ok = false;
            // A null or empty id skips reader matching and accepts any license for the product.
            if (terminalId == null || terminalId == "")
            {
                ok = true;
            }
            else
            {
                ok = false;
                // Проверяем лицензию
                // Вначале ищем раздел лицензии, содержащий информацию об устройствах
                XmlNode readersNode = doc.DocumentElement.SelectSingleNode("descendant::Readers");
                if (readersNode != null)
                {
                    foreach (XmlElement elem in readersNode.ChildNodes)
                    {
                        // Only children named Reader (any letter case) count; other elements in
                        // the block are skipped.
                        if (String.Compare(elem.LocalName, "Reader", true) != 0)
                            continue;

                        // Example: <Reader> AB12 </Reader> matches terminalId "ab12", since the
                        // text is trimmed and compared ignoring case.
                        if (String.Compare(elem.InnerText.Trim(), terminalId, true) == 0)
                        {
                            // banned="TRUE" also blocks; any other value, such as banned="false",
                            // leaves the reader usable.
                            if (elem.HasAttribute("banned") && String.Compare(elem.GetAttribute("banned"), "true", true) == 0)
                            {
                                throw new LicensingException(String.Format("Считыватель '{0}' заблокирован для использования.", terminalId));
                            }
                            else
                            {
                                ok = true;
                            }

                            // Определяем параметры устройства
                            foreach (XmlAttribute attr in elem.Attributes)
                            {
                                if (!String.IsNullOrEmpty(attr.Value))
                                    licInfo.TerminalOptions[attr.Name.ToLower()] = attr.Value;
                            }
                        }
                    }
                }
            }

            return ok;
        }

        /// <summary>
        /// Parses licenseData again on every call and returns the InnerText of the first element at
        /// any depth named keyName, or null when there is none. keyName is put into the XPath as
        /// is, so it must be a valid name test: keyName "Limit" becomes descendant::Limit. For a
        /// container element, InnerText joins all nested text into one string.
        /// </summary>
        public static string GetLicenseDataValue(LicensingInfo licInfo, string keyName)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            try { doc.LoadXml(licInfo.LicenseData); }
            catch (Exception ex) { throw new LicensingException("Неверный файл лицензии.", ex); }

            XmlNode readersNode = doc.DocumentElement.SelectSingleNode("descendant::" + keyName);
            if (readersNode != null)
            {
                return readersNode.InnerText;
            }
            return null;
        }

        /// <summary>
        /// Шифрует с помощью метода RijndaelManaged
        /// </summary>
        /// <param name="plainText">текст для шифрования</param>
        /// <param name="Key">ключ</param>
        /// <param name="IV">вектор</param>
        /// <returns>собственно результат шифрования</returns>
        private static byte[] encryptStringToBytes_AES(string plainText, byte[] Key, byte[] IV)
        {
            // Check arguments. 
            if (plainText == null || plainText.Length <= 0)
                throw new ArgumentNullException("plainText");
            if (Key == null || Key.Length == 0)
                throw new ArgumentNullException("Key");
            if (IV == null || IV.Length == 0)
                throw new ArgumentNullException("Key");

            // Declare the streams used 
            // to encrypt to an in memory 
            // array of bytes. 
            MemoryStream msEncrypt = null;
            CryptoStream csEncrypt = null;
            StreamWriter swEncrypt = null;

            // Declare the RijndaelManaged object 
            // used to encrypt the data. 
            RijndaelManaged aesAlg = null;


            // The try block only guarantees that the streams and algorithm are released;
            // exceptions still reach the caller.
            try
            {
                // Create a RijndaelManaged object 
                // with the specified key and IV. 
                aesAlg = new RijndaelManaged();
                aesAlg.Key = Key;
                // These setters throw CryptographicException unless Key is 16, 24 or 32 bytes and
                // IV is 16 bytes; mode and padding keep their defaults, CBC with PKCS7.
                aesAlg.IV = IV;

                // Create an encryptor to perform the stream transform.
                ICryptoTransform encryptor = aesAlg.CreateEncryptor(aesAlg.Key, aesAlg.IV);

                // Create the streams used for encryption. 
                msEncrypt = new MemoryStream();
                csEncrypt = new CryptoStream(msEncrypt, encryptor,
                                        CryptoStreamMode.Write);
                // StreamWriter encodes as UTF-8 without a byte-order mark by default.
                swEncrypt = new StreamWriter(csEncrypt);

                //Write all data to the stream.
                swEncrypt.Write(plainText);
            }
            finally
            {
                // Clean things up. 

                // Close the streams.
                if (swEncrypt != null)
                    swEncrypt.Close();
                // The writer must close before the memory stream: closing it flushes into the
                // CryptoStream, which then writes the final padded block. MemoryStream.ToArray
                // still works after Close, so the returned bytes are the complete ciphertext.
                if (csEncrypt != null)
                    csEncrypt.Close();
                if (msEncrypt != null)
                    msEncrypt.Close();

                // Clear the RijndaelManaged object.
                if (aesAlg != null)
                    aesAlg.Clear();
            }

            // Return the encrypted bytes from the memory stream. 
            return msEncrypt.ToArray();

        }

        /// <summary>
        /// Дешефрирует с помощью метода RijndaelManaged
        /// </summary>
        /// <param name="cipherText">шифрованый текст</param>
        /// <param name="Key">ключ</param>
        /// <param name="IV">вектор</param>
        /// <returns>результат дешифровки</returns>
        private static string decryptStringFromBytes_AES(byte[] cipherText, byte[] Key, byte[] IV)
        {
            // Check arguments. 
            if (cipherText == null || cipherText.Length == 0)
                throw new ArgumentNullException("cipherText");
            if (Key == null || Key.Length == 0)
                throw new ArgumentNullException("Key");
            if (IV == null || IV.Length == 0)
                throw new ArgumentNullException("Key");

            // Declare the streams used 
            // to decrypt to an in memory 
            // array of bytes. 
            MemoryStream msDecrypt = null;
            CryptoStream csDecrypt = null;
            StreamReader srDecrypt = null;
            // Declare the RijndaelManaged object 
            // used to decrypt the data. 
            RijndaelManaged aesAlg = null;
            // Declare the string used to hold 
            // the decrypted text. 
            string plaintext = null;


            // A wrong key or altered bytes normally show up as a CryptographicException from
            // ReadToEnd when the padding check fails; the finally block still closes everything.
            try
            {
                // Create a RijndaelManaged object 
                // with the specified key and IV. 
                aesAlg = new RijndaelManaged();
                aesAlg.Key = Key;
                aesAlg.IV = IV;

                // Create a decrytor to perform the stream transform.
                ICryptoTransform decryptor = aesAlg.CreateDecryptor(aesAlg.Key, aesAlg.IV);

                // Create the streams used for decryption. 
                msDecrypt = new MemoryStream(cipherText);
                csDecrypt = new CryptoStream(msDecrypt, decryptor,
                                        CryptoStreamMode.Read);
                // StreamReader falls back to UTF-8 when no byte-order mark is present, matching
                // the encoder's default.
                srDecrypt = new StreamReader(csDecrypt);

                // Read the decrypted bytes from the decrypting stream 
                // and place them in a string.
                plaintext = srDecrypt.ReadToEnd();

            }
            finally
            {
                // Clean things up. 

                // Close the streams.
                if (srDecrypt != null)
                    srDecrypt.Close();
                if (csDecrypt != null)
                    csDecrypt.Close();
                if (msDecrypt != null)
                    msDecrypt.Close();

                // Clear the RijndaelManaged object.
                if (aesAlg != null)
                    aesAlg.Clear();
            }
            return plaintext;

        }

        /// <summary>
        /// Записывает в реестр зашифрованный ключ со значением
        /// </summary>
        /// <param name="regKeyName">ключ</param>
        /// <param name="regValueName">имя свойства</param>
        /// <param name="value">значение</param>
        public static void WriteEncryptedInfo(string regKeyName, string regValueName, string value)
        {
            RijndaelManaged aesAlg = new RijndaelManaged();
            // Reading an array of bytes, encrypting the value,
            // and store it in the registery.
            byte[] encrypted = encryptStringToBytes_AES(value, rndlKey, rndlVector);
            // Stored as REG_BINARY. regKeyName must be a full path beginning with a root hive
            // name, for example HKEY_CURRENT_USER\…, and Registry.SetValue creates the key if it
            // is missing. An empty or null value throws ArgumentNullException in the encryptor
            // before anything is written.
            Microsoft.Win32.Registry.SetValue(regKeyName, regValueName, encrypted,
                            Microsoft.Win32.RegistryValueKind.Binary);
        }

        /// <summary>
        /// Читает зашифрованным ключ со значением в реестре
        /// </summary>
        /// <param name="regKeyName">ключ</param>
        /// <param name="regValueName">имя свойства</param>
        /// <returns>результат чтения</returns>
        public static String ReadEncryptedInfo(string regKeyName, string regValueName)
        {
            // Reading an array of bytes from the registery
            // and decrypting the value.
            byte[] encrypted = Microsoft.Win32.Registry.GetValue(regKeyName, regValueName, null) as byte[];
            // Registry.GetValue gives null for a missing key and the supplied null default for a
            // missing value; a value of another kind fails the as-cast. All three cases return
            // null instead of throwing.
            if (encrypted == null)
                return null;
            // An empty binary value passes the null check but makes the decryptor throw
            // ArgumentNullException.
            return decryptStringFromBytes_AES(encrypted, rndlKey, rndlVector);
        }
    }
}

/*
 * Loads XML license files, checks each file's enveloped XML signature against a fixed RSA public
 * key, and reads key fields into LicenseData. ValidateLicense and VerifyDeviceAccess scan a
 * directory of *.xml files, pass each through DeserializeLicense (verify, then parse) and use
 * MatchLicense to pick a file by license name and device id. MatchLicense also copies attributes
 * from the matching element into the license's clDctUbGdf() dictionary. Separately, string values
 * can be stored in and read from the registry, encrypted with Rijndael under the shared
 * EncryptionKey and EncryptionIV.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Xml;
using Alnotor.Licensing;
using Microsoft.Win32;

namespace LicenseValidation
{
	internal sealed class LicenseChecker
	{
		/// <summary>
		/// RSA public key in XML form; CheckXmlSignature verifies every license signature against
		/// it.
		/// </summary>
		private static readonly string PublicKeyXml;
		private static string LicenseFileName;
		/// <summary>
		/// Shared by EncryptValue and DecryptValue through the registry helpers, so values written
		/// by one key and IV can only be read back with the same pair.
		/// </summary>
		private static readonly byte[] EncryptionKey;
		private static readonly byte[] EncryptionIV;

		/// <summary>
		/// Loads the file with external entity resolution turned off and returns only the signature
		/// result; it does not parse the license.
		/// </summary>
		public static bool VerifyLicenseFile(object path)
		{
			XmlDocument xmlDocument = new XmlDocument();
			xmlDocument.XmlResolver = null;
			xmlDocument.Load((string)path);
			return CheckXmlSignature(xmlDocument);
		}

		/// <summary>
		/// Fails early unless the root has a Signature child whose Id attribute is exactly "xml"
		/// (case-sensitive). The key container uses the machine key store rather than the user
		/// profile.
		/// </summary>
		public static bool CheckXmlSignature(object document)
		{
			XmlDocument licenseDocument = (XmlDocument)document;
			XmlElement xmlElement = licenseDocument.DocumentElement["Signature"];
			bool hasSignedData = xmlElement != null
				&& xmlElement.Attributes["Id"] != null
				&& xmlElement.Attributes["Id"].Value == "xml";
			if (!hasSignedData)
			{
				return false;
			}

			SignedXml signedXml = new SignedXml();
			signedXml.LoadXml(licenseDocument.DocumentElement);

			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.XmlResolver = null;
			xmlDoc.LoadXml(PublicKeyXml);

			CspParameters cspParameters = new CspParameters();
			cspParameters.Flags = CspProviderFlags.UseMachineKeyStore;
			RSACryptoServiceProvider rsaCryptoServiceProvider = new RSACryptoServiceProvider(cspParameters);
			rsaCryptoServiceProvider.FromXmlString(PublicKeyXml);

			return signedXml.CheckSignature(rsaCryptoServiceProvider);
		}

		public static LicenseData LoadLocalLicense()
		{
			// The license file is looked up beside the application, not in the working directory.
			string applicationBase = AppDomain.CurrentDomain.SetupInformation.ApplicationBase;
			string licensePath = Path.Combine(applicationBase, LicenseFileName);
			return DeserializeLicense(licensePath);
		}

		/// <summary>
		/// The file is read twice, once to verify and once to parse, because VerifyLicenseFile
		/// returns only a bool. A bad signature becomes a CryptographicException; I/O and XML
		/// errors from Load propagate unchanged.
		/// </summary>
		public static LicenseData DeserializeLicense(object path)
		{
			if (!VerifyLicenseFile(path))
			{
				throw new CryptographicException("Неверный формат подписи");
			}

			XmlDocument xmlDocument = new XmlDocument();
			xmlDocument.XmlResolver = null;
			xmlDocument.Load((string)path);
			return ParseLicense(xmlDocument);
		}

		/// <summary>
		/// Same as DeserializeLicense, but for a document that is already loaded.
		/// </summary>
		public static LicenseData ReadVerifiedLicense(object document)
		{
			if (!CheckXmlSignature(document))
			{
				throw new CryptographicException("Неверный формат подписи");
			}

			return ParseLicense((XmlDocument)document);
		}

		private static string GetGuidValue(XmlElement element)
		{
			string result = element.Attributes["Guid"].Value;
			return result;
		}

		public static bool IsLicenseAllowed(object license)
		{
			bool result = true;
			return result;
		}

		/// <summary>
		/// Requires KeyInfo/X509Data under the root. If either is absent, the null dereference is
		/// wrapped in InvalidOperationException. A missing X509SKI, SerialNumber or IssuerSerial
		/// gives an empty string instead, but a present element without a Guid attribute also ends
		/// in the wrapped exception.
		/// </summary>
		private static LicenseData ParseLicense(XmlDocument document)
		{
			try
			{
				XmlElement keyData = document.DocumentElement["KeyInfo"]["X509Data"];
				XmlElement issuerSerial = keyData["IssuerSerial"];
				XmlElement x509Ski = keyData["X509SKI"];
				XmlElement serialNumber = keyData["SerialNumber"];

				string licenseXml = x509Ski != null ? x509Ski.OuterXml : "";
				string serialGuid = serialNumber != null ? GetGuidValue(serialNumber) : "";
				string issuerGuid = issuerSerial != null ? GetGuidValue(issuerSerial) : "";

				return new LicenseData(licenseXml, issuerGuid, serialGuid);
			}
			catch (Exception inner)
			{
				throw new InvalidOperationException("Не удалось прочитать свойства локальной лицензии. Возможно, информация, сохраненная в лицензии повреждена.", inner);
			}
		}

		/// <summary>
		/// A missing directory always throws, whatever throwOnError is; later failures throw only
		/// when throwOnError is set and otherwise return null.
		/// </summary>
		public static LicenseData ValidateLicense(object licensesDirectory, object deviceId, object licenseName, bool throwOnError)
		{
			if (!Directory.Exists((string)licensesDirectory))
			{
				throw new LicensingException(string.Format("Не удалось обработать локальные лицензии из каталога {0}: каталог не существует.", licensesDirectory));
			}

			if (deviceId == null || (string)deviceId == "")
			{
				if (throwOnError)
				{
					throw new LicensingException("Не удалось выполнить поиск локальных лицензий: аргумент licensesDirectory является пустой ссылкой.");
				}
				return null;
			}

			string[] files = Directory.GetFiles((string)licensesDirectory, "*.xml");
			if (files.Length == 0)
			{
				if (throwOnError)
				{
					throw new MissingDeviceIdException((string)deviceId, string.Format("В каталоге лицензий не найдено ни одного файла лицензии для устройства с идентификатором {0}.", deviceId));
				}
				return null;
			}

			// Returns the first file that matches, in the order Directory.GetFiles gives. One
			// unreadable file ends the whole search instead of being skipped, and a name mismatch
			// thrown by MatchLicense is not caught here.
			foreach (string file in files)
			{
				LicenseData license;
				try
				{
					license = DeserializeLicense(file);
				}
				catch (Exception inner)
				{
					if (throwOnError)
					{
						throw new LicensingException(string.Format("Не удалось прочитать файл лицензии {0}. Убедитесь, что файл имеет корректный формат.", file), inner);
					}
					return null;
				}

				if (MatchLicense(license, (string)deviceId, (string)licenseName))
				{
					return license;
				}
			}

			if (throwOnError)
			{
				throw new MissingDeviceIdException((string)deviceId, string.Format("Не удалось выполнить поиск локальной лицензии для устройства с идентификатором {0}.", deviceId));
			}
			return null;
		}

		/// <summary>
		/// Passing an empty device id makes MatchLicense check only the license name and that
		/// romszxpgiI() parses as XML.
		/// </summary>
		public static void VerifyDeviceAccess(object licensesDirectory, object licenseName)
		{
			if (!Directory.Exists((string)licensesDirectory))
			{
				throw new LicensingException(string.Format("Не удалось обработать локальные лицензии из каталога {0}: каталог не существует.", licensesDirectory));
			}

			string[] files = Directory.GetFiles((string)licensesDirectory, "*.xml");
			if (files.Length == 0)
			{
				throw new LicensingException("Казалось бы, невозможная ситуация. ");
			}

			foreach (string file in files)
			{
				LicenseData license;
				try
				{
					license = DeserializeLicense(file);
				}
				catch (Exception inner)
				{
					throw new LicensingException(string.Format("Не удалось прочитать файл лицензии {0}. Убедитесь, что файл имеет корректный формат.", file), inner);
				}

				if (MatchLicense(license, "", (string)licenseName))
				{
					return;
				}
			}

			throw new LicensingException("Ошибка загрузки лицензии\r\n\r\nПлагин распознавания UHF не смог найти подходящую лицензию для устройства.\r\n\r\nУбедитесь, что:\r\n\r\n- Вы выполнили привязку локальной лицензии для данного устройства.\r\n- Вы используете компоненты сборки RFID, которые соответствуют периоду действия лицензии.\r\n- Каталог лицензий правильно указан в настройках плагина UHF RFID.");
		}

		/// <summary>
		/// Names are compared case-insensitively. A mismatch throws rather than returning false, so
		/// callers that loop over files stop at the first license with another name.
		/// </summary>
		private static bool MatchLicense(LicenseData license, string deviceId, string licenseName)
		{
			if (string.Compare(license.YLfcvTHT1V(), licenseName, true) != 0)
			{
				throw new LicensingException(string.Format("Невозможно обработать локальную лицензию {0} c device id {1}.", licenseName, license.YLfcvTHT1V()));
			}

			XmlDocument xmlDocument = new XmlDocument();
			xmlDocument.XmlResolver = null;
			try
			{
				xmlDocument.LoadXml(license.romszxpgiI());
			}
			catch (Exception inner)
			{
				throw new LicensingException("Файл локальной лицензии не является корректным XML-файлом.", inner);
			}

			// Once the name and XML checks pass, an empty device id counts as a match.
			if (deviceId == null || deviceId == "")
			{
				return true;
			}

			// The absolute path means the parsed root element itself must be named license.
			XmlNode licenseNode = xmlDocument.DocumentElement.SelectSingleNode("/license");
			if (licenseNode == null)
			{
				return false;
			}

			bool found = false;
			// Every child is examined, not just the first hit. For example, deviceId "dev1"
			// matches a <Signature Expires="x">DEV1</Signature> child and stores "expires" = "x".
			// Later matches overwrite earlier keys, and empty attribute values are skipped.
			foreach (XmlElement xmlElement in licenseNode.ChildNodes)
			{
				if (string.Compare(xmlElement.LocalName, "Signature", true) != 0 || string.Compare(xmlElement.InnerText.Trim(), deviceId, true) != 0)
				{
					continue;
				}

				// A matching element that carries Id="xml" (the form the file signature uses) is
				// rejected with an exception, not treated as a device entry.
				if (xmlElement.HasAttribute("Id") && string.Compare(xmlElement.GetAttribute("Id"), "xml", true) == 0)
				{
					throw new LicensingException(string.Format("Файл локальной лицензии содержит неверный device id для данного устройства: {0}.", deviceId));
				}

				found = true;
				foreach (XmlAttribute xmlAttribute in xmlElement.Attributes)
				{
					if (!string.IsNullOrEmpty(xmlAttribute.Value))
					{
						license.clDctUbGdf()[xmlAttribute.Name.ToLower()] = xmlAttribute.Value;
					}
				}
			}

			return found;
		}

		/// <summary>
		/// Returns the inner text of the first node the built path selects, or null when nothing is
		/// selected.
		/// </summary>
		public static string SelectLicenseValue(object license, object name)
		{
			XmlDocument xmlDocument = new XmlDocument();
			xmlDocument.XmlResolver = null;
			try
			{
				xmlDocument.LoadXml(((LicenseData)license).romszxpgiI());
			}
			catch (Exception inner)
			{
				throw new LicensingException("Файл локальной лицензии не является корректным XML-файлом.", inner);
			}

			XmlNode xmlNode = xmlDocument.DocumentElement.SelectSingleNode("/license/licensedevice[@id='" + (string)name);
			if (xmlNode == null)
			{
				return null;
			}
			return xmlNode.InnerText;
		}

		/// <summary>
		/// Empty input is rejected like null, so an empty string cannot be encrypted.
		/// RijndaelManaged defaults to CBC mode with PKCS7 padding, and StreamWriter writes UTF-8.
		/// </summary>
		private static byte[] EncryptValue(string text, byte[] key, byte[] IV)
		{
			if (text == null || text.Length <= 0)
			{
				throw new ArgumentNullException("Text");
			}
			if (key == null || key.Length <= 0)
			{
				throw new ArgumentNullException("Key");
			}
			if (IV == null || IV.Length <= 0)
			{
				throw new ArgumentNullException("IV");
			}

			MemoryStream memoryStream = null;
			CryptoStream cryptoStream = null;
			StreamWriter streamWriter = null;
			RijndaelManaged rijndaelManaged = null;
			try
			{
				rijndaelManaged = new RijndaelManaged();
				rijndaelManaged.Key = key;
				rijndaelManaged.IV = IV;
				ICryptoTransform cryptoTransform = rijndaelManaged.CreateEncryptor(rijndaelManaged.Key, rijndaelManaged.IV);
				memoryStream = new MemoryStream();
				cryptoStream = new CryptoStream(memoryStream, cryptoTransform, CryptoStreamMode.Write);
				streamWriter = new StreamWriter(cryptoStream);
				streamWriter.Write(text);
			}
			finally
			{
				// Closing the writer first flushes its buffer into the CryptoStream, whose close
				// writes the final padded block. Reading the buffer before this would return
				// truncated ciphertext.
				if (streamWriter != null)
				{
					streamWriter.Close();
				}
				if (cryptoStream != null)
				{
					cryptoStream.Close();
				}
				if (memoryStream != null)
				{
					memoryStream.Close();
				}
				if (rijndaelManaged != null)
				{
					rijndaelManaged.Clear();
				}
			}

			// MemoryStream.ToArray still works after Close, so the full ciphertext is returned.
			return memoryStream.ToArray();
		}

		/// <summary>
		/// A wrong key or IV, or damaged ciphertext, usually surfaces as a CryptographicException
		/// from ReadToEnd. It propagates after the finally block has released the streams.
		/// </summary>
		private static string DecryptValue(byte[] ciphertext, byte[] key, byte[] IV)
		{
			if (ciphertext == null || ciphertext.Length <= 0)
			{
				throw new ArgumentNullException("CipherText");
			}
			if (key == null || key.Length <= 0)
			{
				throw new ArgumentNullException("Key");
			}
			if (IV == null || IV.Length <= 0)
			{
				throw new ArgumentNullException("IV");
			}

			string result = null;
			MemoryStream memoryStream = null;
			CryptoStream cryptoStream = null;
			StreamReader streamReader = null;
			RijndaelManaged rijndaelManaged = null;
			try
			{
				rijndaelManaged = new RijndaelManaged();
				rijndaelManaged.Key = key;
				rijndaelManaged.IV = IV;
				ICryptoTransform cryptoTransform = rijndaelManaged.CreateDecryptor(rijndaelManaged.Key, rijndaelManaged.IV);
				memoryStream = new MemoryStream(ciphertext);
				cryptoStream = new CryptoStream(memoryStream, cryptoTransform, CryptoStreamMode.Read);
				streamReader = new StreamReader(cryptoStream);
				result = streamReader.ReadToEnd();
			}
			finally
			{
				if (streamReader != null)
				{
					streamReader.Close();
				}
				if (cryptoStream != null)
				{
					cryptoStream.Close();
				}
				if (memoryStream != null)
				{
					memoryStream.Close();
				}
				if (rijndaelManaged != null)
				{
					rijndaelManaged.Clear();
				}
			}

			return result;
		}

		/// <summary>
		/// keyName must be a full registry path that begins with a root hive name. The value is
		/// stored as REG_BINARY.
		/// </summary>
		public static void SaveEncryptedRegistryValue(object keyName, object valueName, object value)
		{
			byte[] bytes = EncryptValue((string)value, EncryptionKey, EncryptionIV);
			Registry.SetValue((string)keyName, (string)valueName, bytes, RegistryValueKind.Binary);
		}

		public static string LoadEncryptedRegistryValue(object keyName, object valueName)
		{
			string result;
			// Yields null when the key or value is missing, or when the stored value is not
			// binary. In all these cases the method returns null without decrypting.
			byte[] bytes = Registry.GetValue((string)keyName, (string)valueName, null) as byte[];
			if (bytes != null)
			{
				result = DecryptValue(bytes, EncryptionKey, EncryptionIV);
			}
			else
			{
				result = null;
			}
			return result;
		}
	}
}

/*
 * Reads signed XML license files, checks each one's enveloped signature against an RSA public key
 * held in a static field, and turns the result into an AjGOIOg4VX1fFdEVfw built from three child
 * elements of the root. A file path is loaded into an XmlDocument with external resolution off,
 * checked by xGEqfe7DcR, loaded again and parsed by ParseLicense. WG1qLyXcmg and hfIqof3hte scan a
 * directory for license files, load each one the same way and pass it to MatchDevice, which
 * reparses the license XML to find a device entry. Strings can also be stored in the registry,
 * encrypted with Rijndael using the shared storageKey and storageIV fields. The many small
 * internal wrappers each make exactly one framework call.
 */
namespace Tb0e5Gkxpk59Z4Lnh7
{
	internal sealed partial class IZBGRZM6krao0leL7t
	{
		// Fields
		private static readonly object publicKeyXml;
		/// <summary>
		/// File name that wJUqFlWH0g joins to the application base directory. It is not readonly,
		/// unlike the other three fields.
		/// </summary>
		private static object licenseFileName;
		/// <summary>
		/// Rijndael key used by CWRqpaiaxh and gsOqyoclwb. It must pair with storageIV on every
		/// write and read, or stored values cannot be decrypted.
		/// </summary>
		private static readonly object storageKey;
		private static readonly object storageIV;

		// Methods
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static bool TnVqNM3NHC(object path)
		{
			// Loads the file and returns the signature check. A missing file or malformed XML
			// makes Load throw instead of returning false, so callers such as pb6qWYArkm see that
			// exception and not their own CryptographicException.
			var document = new System.Xml.XmlDocument();
			LoadDocument(document, path);
			return VerifyDocument(document);
		}

		/// <summary>
		/// Returns true only when three things hold: the root has the named child element, that
		/// child has the named attribute, and the attribute's value is exactly the expected string
		/// (ordinal and case-sensitive, through StringsDiffer). Only then does the signature on the
		/// root element have to validate against publicKeyXml. Any of the early returns gives false
		/// without looking at the signature at all.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static bool xGEqfe7DcR(object document)
		{
			System.Xml.XmlElement xmlElement;
			System.Security.Cryptography.Xml.SignedXml signedXml;
			System.Xml.XmlDocument xmlDocument;
			System.Security.Cryptography.CspParameters cspParameters;
			System.Security.Cryptography.RSACryptoServiceProvider rSACryptoServiceProvider;
			// The XmlNode indexer returns the first child element with that name, or null. A
			// document with no root makes this call throw rather than return false.
			xmlElement = (System.Xml.XmlElement)GetChildElement(GetDocumentElement(document), EAdI4EwoTeAuyXKswCB.WthbkwwLtJ5K7CkksOH.y6uLnsOCBV(72028));
			if (xmlElement == null)
			{
				return false;
			}
			// This null check has to come first, because the value comparison below reads Value
			// from the attribute and would throw NullReferenceException when the attribute is
			// absent.
			if (GetAttribute(GetAttributes(xmlElement), EAdI4EwoTeAuyXKswCB.WthbkwwLtJ5K7CkksOH.y6uLnsOCBV(72044)) == null)
			{
				return false;
			}
			if (StringsDiffer(GetNodeValue(GetAttribute(GetAttributes(xmlElement), EAdI4EwoTeAuyXKswCB.WthbkwwLtJ5K7CkksOH.y6uLnsOCBV(72044))), EAdI4EwoTeAuyXKswCB.WthbkwwLtJ5K7CkksOH.y6uLnsOCBV(72052)))
			{
				return false;
			}
			// SignedXml is built without a document context and reads its signature data from the
			// root element passed to LoadXml.
			signedXml = new System.Security.Cryptography.Xml.SignedXml();
			LoadSignature(signedXml, GetDocumentElement(document));
			xmlDocument = new System.Xml.XmlDocument();
			LoadDocumentXml(xmlDocument, publicKeyXml);
			cspParameters = new System.Security.Cryptography.CspParameters();
			// UseMachineKeyStore puts the CSP key container in the machine store, so creating the
			// provider does not depend on a loaded user profile, for example under a service
			// account.
			SetProviderFlags(cspParameters, System.Security.Cryptography.CspProviderFlags.UseMachineKeyStore);
			rSACryptoServiceProvider = new System.Security.Cryptography.RSACryptoServiceProvider(cspParameters);
			// Replaces the provider's generated key with the public key from publicKeyXml.
			// CheckSignature then succeeds only for content signed with the matching private key.
			ImportKeyXml(rSACryptoServiceProvider, publicKeyXml);
			return CheckSignature(signedXml, rSACryptoServiceProvider);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static D50vsaiJoESJ1CwCBD.AjGOIOg4VX1fFdEVfw wJUqFlWH0g()
		{
			// Builds the path from the current AppDomain's ApplicationBase. For example, a base of
			// C:\App\ and a licenseFileName of lic.xml give C:\App\lic.xml. If licenseFileName is
			// rooted, Path.Combine returns it unchanged.
			var text = (string)GetApplicationBase(GetSetupInformation(GetCurrentDomain()));
			var text2 = (string)CombinePath(text, licenseFileName);
			return (D50vsaiJoESJ1CwCBD.AjGOIOg4VX1fFdEVfw)LoadLicenseFile(text2);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static D50vsaiJoESJ1CwCBD.AjGOIOg4VX1fFdEVfw pb6qWYArkm(object path)
		{
			System.Xml.XmlDocument xmlDocument;
			// Verification and parsing each load the file separately, so the file is read twice. A
			// failed signature check throws CryptographicException before any parsing happens.
			if (!VerifyFile(path))
			{
				throw new System.Security.Cryptography.CryptographicException(EAdI4EwoTeAuyXKswCB.WthbkwwLtJ5K7CkksOH.y6uLnsOCBV(72070));
			}
			xmlDocument = new System.Xml.XmlDocument();
			LoadDocument(xmlDocument, path);
			return (D50vsaiJoESJ1CwCBD.AjGOIOg4VX1fFdEVfw)ParseLicenseDocument(xmlDocument);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static D50vsaiJoESJ1CwCBD.AjGOIOg4VX1fFdEVfw U96q3j8UIw(object document)
		{
			// Same flow as pb6qWYArkm, but for an XmlDocument the caller already loaded, so no
			// file access happens here.
			if (!VerifyDocument(document))
			{
				throw new System.Security.Cryptography.CryptographicException(EAdI4EwoTeAuyXKswCB.WthbkwwLtJ5K7CkksOH.y6uLnsOCBV(72070));
			}
			return (D50vsaiJoESJ1CwCBD.AjGOIOg4VX1fFdEVfw)ParseLicenseDocument(document);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static string ReadPrimaryAttribute(object element)
		{
			// The first of two attribute names wins. An attribute that is present but empty
			// returns "", which ParseLicense treats the same as absent and falls back on. Returns
			// null when neither attribute exists.
			if (GetAttribute(GetAttributes(element), EAdI4EwoTeAuyXKswCB.WthbkwwLtJ5K7CkksOH.y6uLnsOCBV(72124)) != null)
			{
				return (string)GetNodeValue(GetAttribute(GetAttributes(element), EAdI4EwoTeAuyXKswCB.WthbkwwLtJ5K7CkksOH.y6uLnsOCBV(72124)));
			}
			if (GetAttribute(GetAttributes(element), EAdI4EwoTeAuyXKswCB.WthbkwwLtJ5K7CkksOH.y6uLnsOCBV(72)) != null)
			{
				return (string)GetNodeValue(GetAttribute(GetAttributes(element), EAdI4EwoTeAuyXKswCB.WthbkwwLtJ5K7CkksOH.y6uLnsOCBV(72)));
			}
			return null;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static string ReadFallbackAttribute(object element)
		{
			// Second pair of attribute names, read only after the primary pair gave null or an
			// empty string. The same first-present-wins order applies.
			if (GetAttribute(GetAttributes(element), EAdI4EwoTeAuyXKswCB.WthbkwwLtJ5K7CkksOH.y6uLnsOCBV(72138)) != null)
			{
				return (string)GetNodeValue(GetAttribute(GetAttributes(element), EAdI4EwoTeAuyXKswCB.WthbkwwLtJ5K7CkksOH.y6uLnsOCBV(72138)));
			}
			if (GetAttribute(GetAttributes(element), EAdI4EwoTeAuyXKswCB.WthbkwwLtJ5K7CkksOH.y6uLnsOCBV(72150)) != null)
			{
				return (string)GetNodeValue(GetAttribute(GetAttributes(element), EAdI4EwoTeAuyXKswCB.WthbkwwLtJ5K7CkksOH.y6uLnsOCBV(72150)));
			}
			return null;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static bool PB3qYsgUjL(object a)
		{
			// Ignores a and returns true for every input, null included.
			return true;
		}

		/// <summary>
		/// Any failure while walking the tree, such as a missing intermediate element, is wrapped
		/// in InvalidOperationException with the original as the inner exception.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static D50vsaiJoESJ1CwCBD.AjGOIOg4VX1fFdEVfw ParseLicense(object document)
		{
			System.Xml.XmlElement xmlElement;
			System.Xml.XmlElement xmlElement2;
			System.Xml.XmlElement xmlElement3;
			string text;
			string text2;
			string text3;
			try
			{
				// Walks two levels below the root. If the first child is missing, the second
				// lookup runs on null and throws, which ends up as the wrapped exception below.
				var xmlElement4 = (System.Xml.XmlElement)GetChildElement(GetChildElement(GetDocumentElement(document), EAdI4EwoTeAuyXKswCB.WthbkwwLtJ5K7CkksOH.y6uLnsOCBV(72028)), EAdI4EwoTeAuyXKswCB.WthbkwwLtJ5K7CkksOH.y6uLnsOCBV(72162));
				xmlElement = (System.Xml.XmlElement)GetChildElement(xmlElement4, EAdI4EwoTeAuyXKswCB.WthbkwwLtJ5K7CkksOH.y6uLnsOCBV(72180));
				xmlElement2 = (System.Xml.XmlElement)GetChildElement(xmlElement4, EAdI4EwoTeAuyXKswCB.WthbkwwLtJ5K7CkksOH.y6uLnsOCBV(72206));
				xmlElement3 = (System.Xml.XmlElement)GetChildElement(xmlElement4, EAdI4EwoTeAuyXKswCB.WthbkwwLtJ5K7CkksOH.y6uLnsOCBV(72232));
				// Each of the three values defaults to "" so that a missing optional element still
				// yields a license object, not a null argument.
				text = "";
				if (xmlElement2 != null)
				{
					// OuterXml keeps the element's own tag as well as its content, so the first
					// constructor argument is a complete XML fragment.
					text = (string)GetOuterXml(xmlElement2);
				}
				text3 = "";
				if (xmlElement3 != null)
				{
					text3 = (string)GetPrimaryAttribute(xmlElement3);
				}
				text2 = "";
				if (xmlElement != null)
				{
					text2 = (string)GetPrimaryAttribute(xmlElement);
				}
				// The fallback also runs when xmlElement is null. GetAttributes(null) then throws,
				// so a missing third element makes the whole parse fail rather than give an empty
				// value.
				if (IsNullOrEmpty(text2))
				{
					text2 = (string)GetFallbackAttribute(xmlElement);
				}
				return new D50vsaiJoESJ1CwCBD.AjGOIOg4VX1fFdEVfw(text, text2, text3);
			}
			catch (System.Exception inner)
			{
				throw new System.InvalidOperationException(EAdI4EwoTeAuyXKswCB.WthbkwwLtJ5K7CkksOH.y6uLnsOCBV(72252), inner);
			}
		}

		/// <summary>
		/// Returns the first license in the directory whose product ID matches and whose device
		/// list contains deviceId. throwOnError picks between returning null and throwing, but only
		/// for some outcomes (see the end of the method).
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static D50vsaiJoESJ1CwCBD.AjGOIOg4VX1fFdEVfw WG1qLyXcmg(object directory, object deviceId, object productId, bool throwOnError)
		{
			string[] array;
			bool flag;
			D50vsaiJoESJ1CwCBD.AjGOIOg4VX1fFdEVfw license;
			System.Exception ex;
			string text;
			int num;
			// A missing directory always throws, whatever the value of throwOnError.
			if (!DirectoryExists(directory))
			{
				throw new Alnotor.Licensing.LicensingException((string)FormatMessage(EAdI4EwoTeAuyXKswCB.WthbkwwLtJ5K7CkksOH.y6uLnsOCBV(72306), directory));
			}
			// Null and "" are both treated as no device. This check runs before any file is read.
			if (deviceId == null || StringsEqual(deviceId, ""))
			{
				if (!throwOnError)
				{
					return null;
				}
				throw new Alnotor.Licensing.LicensingException(EAdI4EwoTeAuyXKswCB.WthbkwwLtJ5K7CkksOH.y6uLnsOCBV(72390));
			}
			// GetFiles searches only the top directory and gives no guaranteed order, so when
			// several files match, which one is returned depends on the file system.
			array = (string[])GetFiles(directory, EAdI4EwoTeAuyXKswCB.WthbkwwLtJ5K7CkksOH.y6uLnsOCBV(72548));
			if (array.Length == 0)
			{
				if (!throwOnError)
				{
					return null;
				}
				throw new Alnotor.Licensing.MissingDeviceIdException((string)deviceId, (string)FormatMessage(EAdI4EwoTeAuyXKswCB.WthbkwwLtJ5K7CkksOH.y6uLnsOCBV(72568), deviceId));
			}
			flag = false;
			license = null;
			ex = null;
			// ex keeps only the most recent failure. Later failures overwrite earlier ones, so
			// after three bad files only the third file's reason survives.
			for (num = 0; num < array.Length; num++)
			{
				text = array[num];
				try
				{
					license = (D50vsaiJoESJ1CwCBD.AjGOIOg4VX1fFdEVfw)LoadLicenseFile(text);
				}
				catch (System.Exception inner)
				{
					// Load failures are recorded only when throwOnError is true. Otherwise a
					// broken or unsigned file is skipped silently.
					if (throwOnError)
					{
						ex = new Alnotor.Licensing.LicensingException((string)FormatMessage(EAdI4EwoTeAuyXKswCB.WthbkwwLtJ5K7CkksOH.y6uLnsOCBV(72690), text), inner);
					}
					continue;
				}
				// The product ID comparison ignores case. A mismatch is recorded even when
				// throwOnError is false, which later makes the method throw rather than return
				// null.
				if (CompareStrings(GetLicenseProductId(license), productId, true) != 0)
				{
					ex = new Alnotor.Licensing.LicensingException((string)FormatMessage(EAdI4EwoTeAuyXKswCB.WthbkwwLtJ5K7CkksOH.y6uLnsOCBV(72772), productId, GetLicenseProductId(license)));
					continue;
				}
				try
				{
					// A match ends the loop and keeps license. An exception from MatchDevice, such
					// as a flagged device entry, is stored and the next file is tried.
					if (IsDeviceLicensed(license, deviceId, productId))
					{
						flag = true;
						break;
					}
				}
				catch (System.Exception inner)
				{
					ex = inner;
				}
			}
			if (flag)
			{
				return license;
			}
			// Worked trace: file one fails to load, file two has another product and file three
			// does not list the device. ex then holds the product-mismatch exception from file
			// two, and it is thrown regardless of throwOnError.
			if (ex != null)
			{
				throw ex;
			}
			if (!throwOnError)
			{
				return null;
			}
			// Reached only when every file loaded, matched the product and lacked the device, and
			// no exception was recorded.
			throw new Alnotor.Licensing.MissingDeviceIdException((string)deviceId, (string)FormatMessage(EAdI4EwoTeAuyXKswCB.WthbkwwLtJ5K7CkksOH.y6uLnsOCBV(73006), deviceId));
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void hfIqof3hte(object directory, object productId)
		{
			string[] array;
			string text;
			int i;
			// Unlike WG1qLyXcmg, this scan has no throwOnError: a missing directory, an empty
			// directory or any file that fails to load always throws.
			if (!DirectoryExists(directory))
			{
				throw new Alnotor.Licensing.LicensingException((string)FormatMessage(EAdI4EwoTeAuyXKswCB.WthbkwwLtJ5K7CkksOH.y6uLnsOCBV(72306), directory));
			}
			array = (string[])GetFiles(directory, EAdI4EwoTeAuyXKswCB.WthbkwwLtJ5K7CkksOH.y6uLnsOCBV(72548));
			if (array.Length == 0)
			{
				throw new Alnotor.Licensing.LicensingException(EAdI4EwoTeAuyXKswCB.WthbkwwLtJ5K7CkksOH.y6uLnsOCBV(73114));
			}
			for (i = 0; i < array.Length; i++)
			{
				text = array[i];
				D50vsaiJoESJ1CwCBD.AjGOIOg4VX1fFdEVfw license;
				try
				{
					license = (D50vsaiJoESJ1CwCBD.AjGOIOg4VX1fFdEVfw)LoadLicenseFile(text);
				}
				catch (System.Exception inner)
				{
					throw new Alnotor.Licensing.LicensingException((string)FormatMessage(EAdI4EwoTeAuyXKswCB.WthbkwwLtJ5K7CkksOH.y6uLnsOCBV(72690), text), inner);
				}
				// Because the device ID passed is "", MatchDevice returns true as soon as the
				// license XML parses, so the first file that loads ends the call.
				if (IsDeviceLicensed(license, "", productId))
				{
					return;
				}
			}
			throw new Alnotor.Licensing.LicensingException(EAdI4EwoTeAuyXKswCB.WthbkwwLtJ5K7CkksOH.y6uLnsOCBV(73172));
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static bool MatchDevice(object license, object deviceId, object productId)
		{
			// Reparses the XML text the license object returns. A parse failure becomes a
			// LicensingException. The parse runs before the empty-device shortcut, so unparsable
			// XML throws even for an empty ID.
			var xmlDocument = new System.Xml.XmlDocument();
			try
			{
				LoadDocumentXml(xmlDocument, GetLicenseXml(license));
			}
			catch (System.Exception inner)
			{
				throw new Alnotor.Licensing.LicensingException(EAdI4EwoTeAuyXKswCB.WthbkwwLtJ5K7CkksOH.y6uLnsOCBV(73238), inner);
			}
			if (deviceId == null || StringsEqual(deviceId, ""))
			{
				return true;
			}
			var found = false;
			// The XPath comes from a looked-up string. If no node matches, found is still false
			// and the method reports no match.
			var devicesNode = (System.Xml.XmlNode)SelectNode(GetDocumentElement(xmlDocument), EAdI4EwoTeAuyXKswCB.WthbkwwLtJ5K7CkksOH.y6uLnsOCBV(73288));
			if (devicesNode == null)
			{
				return found;
			}
			var enumerator = (System.Collections.IEnumerator)GetNodeEnumerator(GetChildNodes(devicesNode));
			try
			{
				while (MoveNext(enumerator))
				{
					var element = (System.Xml.XmlElement)GetCurrent(enumerator);
					// A child counts only if its local name matches the expected one and its
					// trimmed inner text equals deviceId, both compared without case. For example,
					// " AB12 " matches "ab12".
					if (CompareStrings(GetLocalName(element), EAdI4EwoTeAuyXKswCB.WthbkwwLtJ5K7CkksOH.y6uLnsOCBV(73330), true) != 0 || CompareStrings(TrimString(GetInnerText(element)), deviceId, true) != 0)
					{
						continue;
					}
					// A matching entry that carries the named attribute with the given value
					// (case-insensitive) throws instead of matching, which in WG1qLyXcmg becomes
					// the recorded failure.
					if (HasAttribute(element, EAdI4EwoTeAuyXKswCB.WthbkwwLtJ5K7CkksOH.y6uLnsOCBV(73346)) && CompareStrings(GetAttributeText(element, EAdI4EwoTeAuyXKswCB.WthbkwwLtJ5K7CkksOH.y6uLnsOCBV(73346)), EAdI4EwoTeAuyXKswCB.WthbkwwLtJ5K7CkksOH.y6uLnsOCBV(73362), true) == 0)
					{
						throw new Alnotor.Licensing.LicensingException((string)FormatMessage(EAdI4EwoTeAuyXKswCB.WthbkwwLtJ5K7CkksOH.y6uLnsOCBV(73374), deviceId));
					}
					// The scan goes on after a match, so duplicate entries for the same device are
					// all processed. Their attributes overwrite earlier ones, and a later flagged
					// duplicate still throws.
					found = true;
					var attributes = (System.Collections.IEnumerator)GetAttributeEnumerator(GetAttributes(element));
					try
					{
						while (MoveNext(attributes))
						{
							var attribute = (System.Xml.XmlAttribute)GetCurrent(attributes);
							// Empty attribute values are skipped and never overwrite a value.
							// Others are copied under their lowercased name, for example Mode="A"
							// sets key "mode" to "A".
							if (IsNullOrEmpty(GetNodeValue(attribute)))
							{
								continue;
							}
							((D50vsaiJoESJ1CwCBD.AjGOIOg4VX1fFdEVfw)license).gRCq4oCbJ0()[(string)ToLowerString(GetNodeName(attribute))] = (string)GetNodeValue(attribute);
						}
					}
					finally
					{
						// Disposes the enumerator if it supports IDisposable, the same way foreach
						// would, even when a LicensingException leaves the loop early.
						var disposable = attributes as System.IDisposable;
						if (disposable != null)
						{
							DisposeObject(disposable);
						}
					}
				}
			}
			finally
			{
				var disposable = enumerator as System.IDisposable;
				if (disposable != null)
				{
					DisposeObject(disposable);
				}
			}
			return found;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static string DDAqk5YHol(object license, object name)
		{
			System.Xml.XmlDocument xmlDocument;
			System.Xml.XmlNode xmlNode;
			// Returns the inner text of the node the prefix plus name selects, or null when none
			// does. The license XML is reparsed on every call, so repeated lookups cost a full
			// parse each time.
			xmlDocument = new System.Xml.XmlDocument();
			try
			{
				LoadDocumentXml(xmlDocument, GetLicenseXml(license));
			}
			catch (System.Exception inner)
			{
				throw new Alnotor.Licensing.LicensingException(EAdI4EwoTeAuyXKswCB.WthbkwwLtJ5K7CkksOH.y6uLnsOCBV(73238), inner);
			}
			// name is appended to the fixed prefix as raw text to form the XPath. An expression
			// that is not valid XPath makes SelectSingleNode throw.
			xmlNode = (System.Xml.XmlNode)SelectNode(GetDocumentElement(xmlDocument), ConcatStrings(EAdI4EwoTeAuyXKswCB.WthbkwwLtJ5K7CkksOH.y6uLnsOCBV(73476), name));
			if (xmlNode == null)
			{
				return null;
			}
			// InnerText joins the text of all descendant nodes, so an element with child elements
			// returns their text run together.
			return (string)GetInnerText(xmlNode);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static byte[] Encrypt(object plainText, object key, object iv)
		{
			System.IO.MemoryStream memoryStream;
			System.Security.Cryptography.CryptoStream cryptoStream;
			System.IO.StreamWriter streamWriter;
			System.Security.Cryptography.RijndaelManaged rijndaelManaged;
			System.Security.Cryptography.ICryptoTransform cryptoTransform;
			// An empty string is rejected with ArgumentNullException just as null is. Key and IV
			// share one message string.
			if (plainText == null || GetStringLength(plainText) <= 0)
			{
				throw new System.ArgumentNullException(EAdI4EwoTeAuyXKswCB.WthbkwwLtJ5K7CkksOH.y6uLnsOCBV(73504));
			}
			if (key == null || ((System.Array)key).Length <= 0)
			{
				throw new System.ArgumentNullException(EAdI4EwoTeAuyXKswCB.WthbkwwLtJ5K7CkksOH.y6uLnsOCBV(73526));
			}
			if (iv == null || ((System.Array)iv).Length <= 0)
			{
				throw new System.ArgumentNullException(EAdI4EwoTeAuyXKswCB.WthbkwwLtJ5K7CkksOH.y6uLnsOCBV(73526));
			}
			memoryStream = null;
			cryptoStream = null;
			streamWriter = null;
			rijndaelManaged = null;
			try
			{
				// Setting Key requires 16, 24 or 32 bytes, and IV must match the default 128-bit
				// block (16 bytes). Other lengths throw CryptographicException here.
				rijndaelManaged = new System.Security.Cryptography.RijndaelManaged();
				SetKey(rijndaelManaged, key);
				SetIV(rijndaelManaged, iv);
				cryptoTransform = (System.Security.Cryptography.ICryptoTransform)CreateEncryptor(rijndaelManaged, GetKey(rijndaelManaged), GetIV(rijndaelManaged));
				memoryStream = new System.IO.MemoryStream();
				cryptoStream = new System.Security.Cryptography.CryptoStream((System.IO.Stream)memoryStream, cryptoTransform, System.Security.Cryptography.CryptoStreamMode.Write);
				// StreamWriter encodes as UTF-8 without a byte order mark, so the ciphertext
				// covers only the text's bytes.
				streamWriter = new System.IO.StreamWriter((System.IO.Stream)cryptoStream);
				WriteText(streamWriter, plainText);
			}
			finally
			{
				// The close order matters. Closing the writer flushes into the CryptoStream, and
				// closing the CryptoStream writes the final padded block. Example: five ASCII
				// characters give five bytes, padded with PKCS7 to one 16-byte block.
				if (streamWriter != null)
				{
					CloseWriter(streamWriter);
				}
				if (cryptoStream != null)
				{
					CloseStream(cryptoStream);
				}
				if (memoryStream != null)
				{
					CloseStream(memoryStream);
				}
				if (rijndaelManaged != null)
				{
					ClearAlgorithm(rijndaelManaged);
				}
			}
			// Reading happens after the finally block on purpose. MemoryStream.ToArray still works
			// on a closed stream, and by then the final block is in it.
			return (byte[])ToByteArray(memoryStream);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static string Decrypt(object cipherBytes, object key, object iv)
		{
			System.IO.MemoryStream memoryStream;
			System.Security.Cryptography.CryptoStream cryptoStream;
			System.IO.StreamReader streamReader;
			System.Security.Cryptography.RijndaelManaged rijndaelManaged;
			System.Security.Cryptography.ICryptoTransform cryptoTransform;
			// Input is checked the same way as in Encrypt. An empty byte array is rejected before
			// any stream is built.
			if (cipherBytes == null || ((System.Array)cipherBytes).Length <= 0)
			{
				throw new System.ArgumentNullException(EAdI4EwoTeAuyXKswCB.WthbkwwLtJ5K7CkksOH.y6uLnsOCBV(73536));
			}
			if (key == null || ((System.Array)key).Length <= 0)
			{
				throw new System.ArgumentNullException(EAdI4EwoTeAuyXKswCB.WthbkwwLtJ5K7CkksOH.y6uLnsOCBV(73526));
			}
			if (iv == null || ((System.Array)iv).Length <= 0)
			{
				throw new System.ArgumentNullException(EAdI4EwoTeAuyXKswCB.WthbkwwLtJ5K7CkksOH.y6uLnsOCBV(73526));
			}
			memoryStream = null;
			cryptoStream = null;
			streamReader = null;
			rijndaelManaged = null;
			string result = null;
			try
			{
				rijndaelManaged = new System.Security.Cryptography.RijndaelManaged();
				SetKey(rijndaelManaged, key);
				SetIV(rijndaelManaged, iv);
				cryptoTransform = (System.Security.Cryptography.ICryptoTransform)CreateDecryptor(rijndaelManaged, GetKey(rijndaelManaged), GetIV(rijndaelManaged));
				memoryStream = new System.IO.MemoryStream((byte[])cipherBytes);
				cryptoStream = new System.Security.Cryptography.CryptoStream((System.IO.Stream)memoryStream, cryptoTransform, System.Security.Cryptography.CryptoStreamMode.Read);
				streamReader = new System.IO.StreamReader((System.IO.Stream)cryptoStream);
				// ReadToEnd decodes the plaintext as UTF-8 to match Encrypt. A wrong key or IV
				// usually fails on the padding with CryptographicException.
				result = (string)ReadToEnd(streamReader);
			}
			finally
			{
				if (streamReader != null)
				{
					CloseReader(streamReader);
				}
				if (cryptoStream != null)
				{
					CloseStream(cryptoStream);
				}
				if (memoryStream != null)
				{
					CloseStream(memoryStream);
				}
				if (rijndaelManaged != null)
				{
					ClearAlgorithm(rijndaelManaged);
				}
			}
			// result is assigned only inside try, so an exception propagates and null is never
			// returned for a failed decryption.
			return result;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void CWRqpaiaxh(object keyName, object valueName, object value)
		{
			byte[] array;
			new System.Security.Cryptography.RijndaelManaged();
			// The value is encrypted with the shared storageKey and storageIV. A null or empty
			// value throws ArgumentNullException before the registry is touched.
			array = (byte[])EncryptString(value, storageKey, storageIV);
			// keyName must start with a registry root such as HKEY_CURRENT_USER. Registry.SetValue
			// creates missing subkeys and stores the bytes as REG_BINARY.
			SetRegistryValue(keyName, valueName, array, Microsoft.Win32.RegistryValueKind.Binary);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static string gsOqyoclwb(object keyName, object valueName)
		{
			// Gives null when the key or value is absent. The as cast also gives null for a value
			// that is not binary, so both cases read as "not stored".
			var array = GetRegistryValue(keyName, valueName, null) as byte[];
			if (array == null)
			{
				return null;
			}
			// An existing but empty binary value reaches Decrypt and throws ArgumentNullException
			// instead of returning null.
			return (string)DecryptBytes(array, storageKey, storageIV);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public IZBGRZM6krao0leL7t()
		{
			// InitializeRuntime runs before Er5XF0epvEx9wck7yhI receives the new instance.
			InitializeRuntime();
			Er5XF0epvEx9wck7yhI(this);
		}

		/// <summary>
		/// Setting XmlResolver to null before Load stops the document from fetching external DTDs
		/// or entities while it reads the file.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void LoadDocument(object a, object b)
		{
			var document = (System.Xml.XmlDocument)a;
			document.XmlResolver = null;
			document.Load((string)b);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static bool VerifyDocument(object a)
		{
			return Tb0e5Gkxpk59Z4Lnh7.IZBGRZM6krao0leL7t.xGEqfe7DcR(a);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object GetDocumentElement(object a)
		{
			return ((System.Xml.XmlDocument)a).DocumentElement;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object GetChildElement(object a, object b)
		{
			// Indexer lookup by qualified name. Returns the first matching child element or null,
			// and throws when a is null.
			return ((System.Xml.XmlNode)a)[(string)b];
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object GetAttributes(object a)
		{
			return ((System.Xml.XmlNode)a).Attributes;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object GetAttribute(object a, object b)
		{
			// Returns null for a missing attribute. Callers compare with null before reading the
			// value.
			return ((System.Xml.XmlAttributeCollection)a)[(string)b];
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object GetNodeValue(object a)
		{
			// For an attribute this is its text. For an element it is always null.
			return ((System.Xml.XmlNode)a).Value;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static bool StringsDiffer(object a, object b)
		{
			// String inequality by ordinal value. Two nulls count as equal.
			return (string)a != (string)b;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void LoadSignature(object a, object b)
		{
			((System.Security.Cryptography.Xml.SignedXml)a).LoadXml((System.Xml.XmlElement)b);
		}

		/// <summary>
		/// Parses from a string instead of a path, again with external resolution switched off.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void LoadDocumentXml(object a, object b)
		{
			var document = (System.Xml.XmlDocument)a;
			document.XmlResolver = null;
			document.LoadXml((string)b);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void SetProviderFlags(object a, System.Security.Cryptography.CspProviderFlags b)
		{
			((System.Security.Cryptography.CspParameters)a).Flags = b;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void ImportKeyXml(object a, object b)
		{
			((System.Security.Cryptography.AsymmetricAlgorithm)a).FromXmlString((string)b);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static bool CheckSignature(object a, object b)
		{
			// Returns false when the signature does not validate with the given key.
			return ((System.Security.Cryptography.Xml.SignedXml)a).CheckSignature((System.Security.Cryptography.AsymmetricAlgorithm)b);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object GetCurrentDomain()
		{
			return System.AppDomain.CurrentDomain;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object GetSetupInformation(object a)
		{
			return ((System.AppDomain)a).SetupInformation;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object GetApplicationBase(object a)
		{
			// The directory the domain was set up to load from, usually the application folder.
			return ((System.AppDomainSetup)a).ApplicationBase;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object CombinePath(object a, object b)
		{
			// Returns b alone when b is a rooted path.
			return System.IO.Path.Combine((string)a, (string)b);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object LoadLicenseFile(object a)
		{
			// Every license load goes through pb6qWYArkm, so a file is always signature-checked
			// before it is parsed.
			return Tb0e5Gkxpk59Z4Lnh7.IZBGRZM6krao0leL7t.pb6qWYArkm(a);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static bool VerifyFile(object a)
		{
			return Tb0e5Gkxpk59Z4Lnh7.IZBGRZM6krao0leL7t.TnVqNM3NHC(a);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object ParseLicenseDocument(object a)
		{
			return Tb0e5Gkxpk59Z4Lnh7.IZBGRZM6krao0leL7t.ParseLicense(a);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object GetOuterXml(object a)
		{
			return ((System.Xml.XmlNode)a).OuterXml;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object GetPrimaryAttribute(object a)
		{
			return Tb0e5Gkxpk59Z4Lnh7.IZBGRZM6krao0leL7t.ReadPrimaryAttribute(a);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static bool IsNullOrEmpty(object a)
		{
			// Treats null and "" the same. The primary-then-fallback choice in ParseLicense relies
			// on this.
			return string.IsNullOrEmpty((string)a);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object GetFallbackAttribute(object a)
		{
			return Tb0e5Gkxpk59Z4Lnh7.IZBGRZM6krao0leL7t.ReadFallbackAttribute(a);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static bool DirectoryExists(object a)
		{
			return System.IO.Directory.Exists((string)a);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object FormatMessage(object a, object b)
		{
			// Fills a single {0} placeholder in the format string.
			return string.Format((string)a, b);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static bool StringsEqual(object a, object b)
		{
			return (string)a == (string)b;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object GetFiles(object a, object b)
		{
			// Search pattern match in the top directory only.
			return System.IO.Directory.GetFiles((string)a, (string)b);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object GetLicenseProductId(object a)
		{
			return ((D50vsaiJoESJ1CwCBD.AjGOIOg4VX1fFdEVfw)a).UppqrrVfxc();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static int CompareStrings(object a, object b, bool e)
		{
			// With ignoreCase true, the comparison uses current-culture rules. Zero means equal.
			return string.Compare((string)a, (string)b, e);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object FormatMessage(object a, object b, object e)
		{
			return string.Format((string)a, b, e);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static bool IsDeviceLicensed(object a, object b, object e)
		{
			return Tb0e5Gkxpk59Z4Lnh7.IZBGRZM6krao0leL7t.MatchDevice(a, b, e);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object GetLicenseXml(object a)
		{
			return ((D50vsaiJoESJ1CwCBD.AjGOIOg4VX1fFdEVfw)a).fh6qG9h2sP();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object SelectNode(object a, object b)
		{
			// Evaluates an XPath expression and returns the first match or null.
			return ((System.Xml.XmlNode)a).SelectSingleNode((string)b);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object GetChildNodes(object a)
		{
			return ((System.Xml.XmlNode)a).ChildNodes;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object GetNodeEnumerator(object a)
		{
			return ((System.Xml.XmlNodeList)a).GetEnumerator();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object GetCurrent(object a)
		{
			return ((System.Collections.IEnumerator)a).Current;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object GetLocalName(object a)
		{
			return ((System.Xml.XmlNode)a).LocalName;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object GetInnerText(object a)
		{
			// Never null for an element, so the Trim in MatchDevice does not fail on an empty
			// device entry.
			return ((System.Xml.XmlNode)a).InnerText;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object TrimString(object a)
		{
			return ((string)a).Trim();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static bool HasAttribute(object a, object b)
		{
			return ((System.Xml.XmlElement)a).HasAttribute((string)b);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object GetAttributeText(object a, object b)
		{
			// Returns "" rather than null when the attribute is missing, which is why MatchDevice
			// calls HasAttribute first.
			return ((System.Xml.XmlElement)a).GetAttribute((string)b);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object GetAttributeEnumerator(object a)
		{
			return ((System.Xml.XmlNamedNodeMap)a).GetEnumerator();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object GetNodeName(object a)
		{
			return ((System.Xml.XmlNode)a).Name;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object ToLowerString(object a)
		{
			// Uses current-culture casing, so the keys written into the license can differ between
			// cultures for letters such as I.
			return ((string)a).ToLower();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static bool MoveNext(object a)
		{
			return ((System.Collections.IEnumerator)a).MoveNext();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void DisposeObject(object a)
		{
			((System.IDisposable)a).Dispose();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object ConcatStrings(object a, object b)
		{
			// string.Concat treats a null name as "", which leaves just the prefix as the XPath.
			return string.Concat((string)a, (string)b);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static int GetStringLength(object a)
		{
			return ((string)a).Length;
		}

		/// <summary>
		/// Assigning Key validates its length against the algorithm's legal key sizes.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void SetKey(object a, object b)
		{
			((System.Security.Cryptography.SymmetricAlgorithm)a).Key = (byte[])b;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void SetIV(object a, object b)
		{
			((System.Security.Cryptography.SymmetricAlgorithm)a).IV = (byte[])b;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object GetKey(object a)
		{
			return ((System.Security.Cryptography.SymmetricAlgorithm)a).Key;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object GetIV(object a)
		{
			return ((System.Security.Cryptography.SymmetricAlgorithm)a).IV;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object CreateEncryptor(object a, object b, object e)
		{
			return ((System.Security.Cryptography.SymmetricAlgorithm)a).CreateEncryptor((byte[])b, (byte[])e);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void WriteText(object a, object b)
		{
			((System.IO.TextWriter)a).Write((string)b);
		}

		/// <summary>
		/// Closing the writer also closes the stream beneath it. Closing the CryptoStream again
		/// afterwards has no further effect.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void CloseWriter(object a)
		{
			((System.IO.TextWriter)a).Close();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void CloseStream(object a)
		{
			((System.IO.Stream)a).Close();
		}

		/// <summary>
		/// Clear releases the algorithm's resources and wipes its key material once the transform
		/// is done.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void ClearAlgorithm(object a)
		{
			((System.Security.Cryptography.SymmetricAlgorithm)a).Clear();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object ToByteArray(object a)
		{
			// Copies the buffer contents, and works even after the stream has been closed.
			return ((System.IO.MemoryStream)a).ToArray();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object CreateDecryptor(object a, object b, object e)
		{
			return ((System.Security.Cryptography.SymmetricAlgorithm)a).CreateDecryptor((byte[])b, (byte[])e);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object ReadToEnd(object a)
		{
			return ((System.IO.TextReader)a).ReadToEnd();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void CloseReader(object a)
		{
			((System.IO.TextReader)a).Close();
		}

		/// <summary>
		/// Routes through Encrypt, keeping its argument checks in force.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object EncryptString(object a, object b, object e)
		{
			return Tb0e5Gkxpk59Z4Lnh7.IZBGRZM6krao0leL7t.Encrypt(a, b, e);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void SetRegistryValue(object a, object b, object e, Microsoft.Win32.RegistryValueKind i)
		{
			Microsoft.Win32.Registry.SetValue((string)a, (string)b, e, i);
		}

		/// <summary>
		/// The third argument is returned when the value name does not exist. It is null here, so
		/// gsOqyoclwb sees null.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object GetRegistryValue(object a, object b, object e)
		{
			return Microsoft.Win32.Registry.GetValue((string)a, (string)b, e);
		}

		/// <summary>
		/// Routes through Decrypt, which returns the plaintext string.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object DecryptBytes(object a, object b, object e)
		{
			return Tb0e5Gkxpk59Z4Lnh7.IZBGRZM6krao0leL7t.Decrypt(a, b, e);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void InitializeRuntime()
		{
			L70SKbwBHNMYnMoWDcX.CFDJcIwOTPcM2KMSZ8j.axOxWS1zo2NE7();
		}
	}

}

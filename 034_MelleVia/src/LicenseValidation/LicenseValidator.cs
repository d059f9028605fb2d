/*
 * Verifies XML licence files that carry an XML digital signature against a stored RSA public key,
 * turns them into LicenseInfo objects, and matches them against a product name and a device
 * identifier. CheckLicense and ValidateLicenseFiles list the files in a directory and pass each
 * one through DeserializeLicense to ParseLicense. ParseLicense checks the signature with
 * VerifyXmlFile and VerifySignedXml, then builds the object with CreateLicenseInfo.
 * ApplyLicenseAttributes then compares the product and scans the device entries, copying
 * attributes into the licence. Separately, strings are encrypted with Rijndael under a static key
 * and IV and kept as binary registry values. Most internal members are one-line wrappers that cast
 * object arguments to their framework types.
 */
namespace LicenseValidation {
  internal sealed partial class LicenseValidator {
    /// <summary>
    /// RSA public key in the XML key format. VerifySignedXml parses it twice: once as an XML
    /// document, then with FromXmlString. It must therefore be well-formed XML holding an RSA key,
    /// or verification throws instead of returning false.
    /// </summary>
    private static readonly object PublicKeyXml;
    /// <summary>
    /// Relative file name that LoadLicense joins to the application base directory. Unlike the
    /// other static fields it is not readonly.
    /// </summary>
    private static object LicenseFileName;
    /// <summary>
    /// Symmetric key handed to RijndaelManaged for registry values. Its length must be a size that
    /// algorithm accepts (128, 192 or 256 bits), or setting Key throws.
    /// </summary>
    private static readonly object EncryptionKey;
    /// <summary>
    /// IV for the same cipher. With the default 128-bit block it must be 16 bytes long.
    /// SaveToRegistry and LoadFromRegistry must use the same key and IV pair, or stored values
    /// cannot be read back.
    /// </summary>
    private static readonly object EncryptionIv;
    /// <summary>
    /// Loads the file with external resolution off, then checks its signature. A bad signature
    /// gives false, but unreadable or malformed XML makes the load throw instead.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static bool VerifyXmlFile(object path) {
      System.Xml.XmlDocument document = new System.Xml.XmlDocument();
      LoadXmlFile(document, path);
      return IsValidSignedXml(document);
    }
    /// <summary>
    /// Returns true only when the document passes a structural check and its signature verifies
    /// under PublicKeyXml. Any failed structural step returns false before any cryptographic work
    /// is done.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static bool VerifySignedXml(object document) {
      // The XmlNode string indexer returns the first child element with that name, or null, so a
      // missing element ends the check with false.
      System.Xml.XmlElement objectElement = (System.Xml.XmlElement)GetChildElement(GetDocumentElement(document), Messages.KGOH3JwUyk(69970));
      if (objectElement == null) {return false;}
      // The attribute must exist before its value is read, because reading Value from a null node
      // would throw.
      if (GetNamedAttribute(GetAttributes(objectElement), Messages.KGOH3JwUyk(69986)) == null) {return false;}
      // Ordinal, case-sensitive comparison: the attribute value must match the expected text
      // exactly, so a value differing only in case is rejected.
      if (IsNotEqual(GetNodeValue(GetNamedAttribute(GetAttributes(objectElement), Messages.KGOH3JwUyk(69986))), Messages.KGOH3JwUyk(69994))) {return false;}
      System.Security.Cryptography.Xml.SignedXml signedXml = new System.Security.Cryptography.Xml.SignedXml();
      // SignedXml.LoadXml reads the signature from the root element itself, so the root must be
      // the signature element; any other root makes it throw.
      LoadSignedXml(signedXml, GetDocumentElement(document));
      System.Xml.XmlDocument keyDocument = new System.Xml.XmlDocument();
      // Parsing the key text as a document makes malformed key XML fail here with an XmlException.
      LoadXmlString(keyDocument, PublicKeyXml);
      System.Security.Cryptography.CspParameters parameters = new System.Security.Cryptography.CspParameters();
      // Machine key store flag, so the key container does not depend on the current user's
      // profile.
      SetCspFlags(parameters, System.Security.Cryptography.CspProviderFlags.UseMachineKeyStore);
      System.Security.Cryptography.RSACryptoServiceProvider rsa = new System.Security.Cryptography.RSACryptoServiceProvider(parameters);
      // FromXmlString replaces the generated key pair with the stored public key, so only
      // signatures made by the matching private key will verify.
      ImportPublicKey(rsa, PublicKeyXml);
      // CheckSignature with an explicit key checks the digests of the references and the signature
      // value against that key alone, ignoring any key info embedded in the document.
      return VerifySignatureWithKey(signedXml, rsa);
    }
    /// <summary>
    /// Full path example: application base "C:\app\" and file "a.xml" give "C:\app\a.xml". The
    /// licence then goes through the complete verified parse and throws on a bad signature.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static LicenseInfo LoadLicense() {
      string applicationBase = (string)GetApplicationBase(GetSetupInformation(GetCurrentDomain()));
      string path = (string)CombinePath(applicationBase, LicenseFileName);
      return (LicenseInfo)DeserializeLicense(path);
    }
    /// <summary>
    /// Verifies the file first, then loads it again into a fresh document to build the result, so
    /// the file is read from disk twice.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static LicenseInfo ParseLicense(object path) {
      // A failed signature check is reported as a CryptographicException rather than a false
      // result, so callers need not check for null.
      if (!IsXmlFileValid(path)) {throw new System.Security.Cryptography.CryptographicException(Messages.KGOH3JwUyk(70012));}
      System.Xml.XmlDocument document = new System.Xml.XmlDocument();
      LoadXmlFile(document, path);
      return (LicenseInfo)ToLicenseInfo(document);
    }
    /// <summary>
    /// Variant for a document the caller has already loaded. It gets the same signature check and
    /// exception before any data is read.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static LicenseInfo ParseVerifiedLicense(object document) {
      if (!IsValidSignedXml(document)) {throw new System.Security.Cryptography.CryptographicException(Messages.KGOH3JwUyk(70012));}
      return (LicenseInfo)ToLicenseInfo(document);
    }
    /// <summary>
    /// Returns the value of the first attribute present out of two names, preferring the first. An
    /// attribute that exists with an empty value still wins and gives "", and null means neither is
    /// present.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private static string ReadValue(object element) {
      if (GetNamedAttribute(GetAttributes(element), Messages.KGOH3JwUyk(70066)) != null) {return (string)GetNodeValue(GetNamedAttribute(GetAttributes(element), Messages.KGOH3JwUyk(70066)));}
      if (GetNamedAttribute(GetAttributes(element), Messages.KGOH3JwUyk(72)) != null) {return (string)GetNodeValue(GetNamedAttribute(GetAttributes(element), Messages.KGOH3JwUyk(72)));}
      return null;
    }
    /// <summary>
    /// Same lookup as ReadValue over two other attribute names. It is used only as a fallback when
    /// the primary value comes out empty.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private static string ReadAlternateValue(object element) {
      if (GetNamedAttribute(GetAttributes(element), Messages.KGOH3JwUyk(70080)) != null) {return (string)GetNodeValue(GetNamedAttribute(GetAttributes(element), Messages.KGOH3JwUyk(70080)));}
      if (GetNamedAttribute(GetAttributes(element), Messages.KGOH3JwUyk(70092)) != null) {return (string)GetNodeValue(GetNamedAttribute(GetAttributes(element), Messages.KGOH3JwUyk(70092)));}
      return null;
    }
    /// <summary>
    /// Ignores its argument and returns true for any input, including null.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static bool AlwaysValid(object value) {
      return true;
    }
    /// <summary>
    /// Finds the licence element two levels below the root. It reads three optional children: one
    /// copied as raw XML, two reduced to attribute values. Missing optional children leave their
    /// values as "".
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private static LicenseInfo CreateLicenseInfo(object document) {
      try {
        // If either level is missing, GetChildElement gets a null node and throws. The catch below
        // turns that into an InvalidOperationException.
        System.Xml.XmlElement licenseElement = (System.Xml.XmlElement)GetChildElement(GetChildElement(GetDocumentElement(document), Messages.KGOH3JwUyk(69970)), Messages.KGOH3JwUyk(70104));
        System.Xml.XmlElement primaryElement = (System.Xml.XmlElement)GetChildElement(licenseElement, Messages.KGOH3JwUyk(70122));
        System.Xml.XmlElement contentElement = (System.Xml.XmlElement)GetChildElement(licenseElement, Messages.KGOH3JwUyk(70148));
        System.Xml.XmlElement secondaryElement = (System.Xml.XmlElement)GetChildElement(licenseElement, Messages.KGOH3JwUyk(70174));
        string content = "";
        // OuterXml keeps the element's own tag, so the stored content is a complete XML fragment
        // whose root is this element. ApplyLicenseAttributes and SelectXmlValue rely on that when
        // they parse it again.
        if (contentElement != null) {content = (string)GetOuterXml(contentElement);}
        string secondaryValue = "";
        if (secondaryElement != null) {secondaryValue = (string)ReadValueText(secondaryElement);}
        string primaryValue = "";
        if (primaryElement != null) {primaryValue = (string)ReadValueText(primaryElement);}
        // Falls back to the alternate attribute names when the first lookup gave null or "".
        // Example: the first preferred attribute is present but empty, so ReadValue returns "" and
        // the alternate pair is tried.
        if (IsNullOrEmptyString(primaryValue)) {primaryValue = (string)ReadAlternateValueText(primaryElement);}
        // Constructor order is content, then primary value, then secondary value.
        return new LicenseInfo(content, primaryValue, secondaryValue);
      } catch (System.Exception ex) {
        throw new System.InvalidOperationException(Messages.KGOH3JwUyk(70194), ex);
      }
    }
    /// <summary>
    /// Searches a directory for a licence that names the given product and lists the device id. It
    /// returns the first match. When throwOnError is false, most failures return null instead of
    /// throwing.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static LicenseInfo CheckLicense(object directory, object deviceId, object product, bool throwOnError) {
      // A missing directory always throws, whatever throwOnError says.
      if (!DirectoryExists(directory)) {throw new Alnotor.Licensing.LicensingException((string)FormatMessage(Messages.KGOH3JwUyk(70248), directory));}
      // Ordinal equality, so a device id made only of spaces counts as present.
      if (deviceId == null || IsStringEqual(deviceId, "")) {
        if (!throwOnError) {return null;}
        throw new Alnotor.Licensing.LicensingException(Messages.KGOH3JwUyk(70332));
      }
      // Directory.GetFiles searches only the top directory, and its order is not guaranteed, so
      // with several matching files the one returned can vary.
      string[] files = (string[])GetFilesInDirectory(directory, Messages.KGOH3JwUyk(70490));
      if (files.Length == 0) {
        if (!throwOnError) {return null;}
        // No candidate files at all is reported as a missing device id, carrying the id that was
        // asked for.
        throw new Alnotor.Licensing.MissingDeviceIdException((string)deviceId, (string)FormatMessage(Messages.KGOH3JwUyk(70510), deviceId));
      }
      LicenseInfo license = null;
      for (int index = 0; index < files.Length; index++) {
        string file = files[index];
        try {
          // Each file goes through the full signature-checked parse.
          license = (LicenseInfo)DeserializeLicense(file);
        } catch (System.Exception ex) {
          // One unreadable or badly signed file stops the whole search, even when a later file
          // would have matched.
          if (throwOnError) {throw new Alnotor.Licensing.LicensingException((string)FormatMessage(Messages.KGOH3JwUyk(70632), file), ex);}
          return null;
        }
        // A product mismatch throws from ApplyAttributes outside the try, so it propagates even
        // when throwOnError is false. A true result means this licence lists the device, and its
        // attributes have already been copied into it.
        if (ApplyAttributes(license, deviceId, product)) {return license;}
      }
      // Reached only after every file parsed, matched the product and lacked the device entry.
      if (!throwOnError) {return null;}
      throw new Alnotor.Licensing.MissingDeviceIdException((string)deviceId, (string)FormatMessage(Messages.KGOH3JwUyk(70714), deviceId));
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static void ValidateLicenseFiles(object directory, object product) {
      if (!DirectoryExists(directory)) {throw new Alnotor.Licensing.LicensingException((string)FormatMessage(Messages.KGOH3JwUyk(70248), directory));}
      string[] files = (string[])GetFilesInDirectory(directory, Messages.KGOH3JwUyk(70490));
      if (files.Length == 0) {throw new Alnotor.Licensing.LicensingException(Messages.KGOH3JwUyk(70822));}
      for (int index = 0; index < files.Length; index++) {
        string file = files[index];
        LicenseInfo license;
        try {
          license = (LicenseInfo)DeserializeLicense(file);
        } catch (System.Exception ex) {
          throw new Alnotor.Licensing.LicensingException((string)FormatMessage(Messages.KGOH3JwUyk(70632), file), ex);
        }
        // With an empty device id, ApplyAttributes returns true as soon as the product matches and
        // the content parses; otherwise it throws. The first file therefore decides the outcome.
        if (ApplyAttributes(license, "", product)) {return;}
      }
      throw new Alnotor.Licensing.LicensingException(Messages.KGOH3JwUyk(70880));
    }
    /// <summary>
    /// Returns true when the device id is empty or is listed in the licence content, and false when
    /// it is not listed. It throws on a product mismatch, on content that is not XML, or on a
    /// listed device entry that carries the blocking attribute value.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private static bool ApplyLicenseAttributes(object license, object deviceId, object product) {
      // string.Compare with ignoreCase uses the current culture. Two nulls compare as equal, and a
      // null against a non-null string does not.
      if (CompareStrings(GetLicenseData(license), product, true) != 0) {throw new Alnotor.Licensing.LicensingException((string)FormatMessageWithArgs(Messages.KGOH3JwUyk(70946), product, GetLicenseData(license)));}
      System.Xml.XmlDocument document = new System.Xml.XmlDocument();
      try {
        // The content is the XML fragment saved by CreateLicenseInfo, so its root is the content
        // element.
        LoadXmlString(document, GetLicenseContent(license));
      } catch (System.Exception ex) {
        throw new Alnotor.Licensing.LicensingException(Messages.KGOH3JwUyk(71180), ex);
      }
      // An empty id asks only for the product check above.
      if (deviceId == null || IsStringEqual(deviceId, "")) {return true;}
      bool found = false;
      // The XPath is evaluated relative to the content root, and only the first matching node is
      // used.
      System.Xml.XmlNode devicesNode = (System.Xml.XmlNode)SelectNode(GetDocumentElement(document), Messages.KGOH3JwUyk(71230));
      if (devicesNode == null) {return found;}
      // Only direct children of that node are examined, not deeper descendants.
      System.Collections.IEnumerator nodes = (System.Collections.IEnumerator)GetNodeEnumerator(GetChildNodes(devicesNode));
      try {
        while (MoveNextItem(nodes)) {
          System.Xml.XmlElement element = (System.Xml.XmlElement)GetCurrentItem(nodes);
          // Both tests ignore case, and the entry's text is trimmed first. Example: inner text "
          // ABC-1 " matches the id "abc-1".
          if (CompareStrings(GetLocalName(element), Messages.KGOH3JwUyk(71272), true) == 0 && CompareStrings(TrimText(GetInnerText(element)), deviceId, true) == 0) {
            // A matching entry whose attribute holds that particular value throws instead of being
            // skipped, so found never becomes true for it.
            if (HasAttributeNamed(element, Messages.KGOH3JwUyk(71288)) && CompareStrings(GetAttributeValue(element, Messages.KGOH3JwUyk(71288)), Messages.KGOH3JwUyk(71304), true) == 0) {throw new Alnotor.Licensing.LicensingException((string)FormatMessage(Messages.KGOH3JwUyk(71316), deviceId));}
            // The loop keeps going after a match. Later entries for the same id also copy their
            // attributes, overwriting keys set by earlier ones.
            found = true;
            System.Collections.IEnumerator attributes = (System.Collections.IEnumerator)GetAttributeEnumerator(GetAttributes(element));
            try {
              while (MoveNextItem(attributes)) {
                System.Xml.XmlAttribute attribute = (System.Xml.XmlAttribute)GetCurrentItem(attributes);
                // Empty attribute values are skipped, so they never overwrite a value copied
                // earlier. Keys are the qualified attribute names lowercased with the current
                // culture, and values replace any existing entry under that key.
                if (IsNullOrEmptyString(GetNodeValue(attribute))) {continue;}
                ((LicenseInfo)license).hpDRaUeM4n()[(string)ToLowerText(GetNodeName(attribute))] = (string)GetNodeValue(attribute);
              }
            } finally {System.IDisposable attributesDisposable = attributes as System.IDisposable;
            // Disposing the enumerator when it supports IDisposable matches what foreach does.
            if (attributesDisposable != null) {DisposeResource(attributesDisposable);}}
          }
        }
      } finally {System.IDisposable nodesDisposable = nodes as System.IDisposable;
      if (nodesDisposable != null) {DisposeResource(nodesDisposable);}}
      // Stays false when the device list exists but no entry matched the id.
      return found;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static string SelectXmlValue(object license, object name) {
      System.Xml.XmlDocument document = new System.Xml.XmlDocument();
      try {
        LoadXmlString(document, GetLicenseContent(license));
      } catch (System.Exception ex) {
        throw new Alnotor.Licensing.LicensingException(Messages.KGOH3JwUyk(71180), ex);
      }
      // name is appended verbatim, so it must continue the prefix as valid XPath. A null name adds
      // nothing, because Concat treats null as empty.
      System.Xml.XmlNode node = (System.Xml.XmlNode)SelectNode(GetDocumentElement(document), ConcatStrings(Messages.KGOH3JwUyk(71418), name));
      if (node == null) {return null;}
      return (string)GetInnerText(node);
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private static byte[] EncryptString(object plainText, object key, object iv) {
      // Empty text is rejected along with null, so an empty string can never be stored.
      if (plainText == null || GetStringLength(plainText) <= 0) {throw new System.ArgumentNullException(Messages.KGOH3JwUyk(71446));}
      if (key == null || ((System.Array)key).Length <= 0) {throw new System.ArgumentNullException(Messages.KGOH3JwUyk(71468));}
      if (iv == null || ((System.Array)iv).Length <= 0) {throw new System.ArgumentNullException(Messages.KGOH3JwUyk(71468));}
      // The variables start as null so the finally block can close whichever objects were actually
      // created.
      System.IO.MemoryStream memoryStream = null;
      System.Security.Cryptography.CryptoStream cryptoStream = null;
      System.IO.StreamWriter writer = null;
      System.Security.Cryptography.RijndaelManaged algorithm = null;
      try {
        algorithm = new System.Security.Cryptography.RijndaelManaged();
        SetKey(algorithm, key);
        SetIv(algorithm, iv);
        // Key and IV are read back from the algorithm, so the transform uses exactly the values
        // just set.
        System.Security.Cryptography.ICryptoTransform encryptor = (System.Security.Cryptography.ICryptoTransform)CreateEncryptor2(algorithm, GetKey(algorithm), GetIv(algorithm));
        memoryStream = new System.IO.MemoryStream();
        cryptoStream = new System.Security.Cryptography.CryptoStream((System.IO.Stream)memoryStream, encryptor, System.Security.Cryptography.CryptoStreamMode.Write);
        writer = new System.IO.StreamWriter((System.IO.Stream)cryptoStream);
        // Closing the writer flushes through the CryptoStream, which writes the final padded
        // block. The bytes are complete only after the finally block runs, which is why ToArray
        // comes after it.
        WriteText(writer, plainText);
      } finally {if (writer != null) {CloseWriter(writer);}
      if (cryptoStream != null) {CloseStream(cryptoStream);}
      // Closing again streams that closing the writer already closed does no harm.
      // MemoryStream.ToArray still works on a closed stream.
      if (memoryStream != null) {CloseStream(memoryStream);}
      if (algorithm != null) {ClearAlgorithm(algorithm);}}
      return (byte[])ToByteArray(memoryStream);
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private static string DecryptBytes(object cipherText, object key, object iv) {
      if (cipherText == null || ((System.Array)cipherText).Length <= 0) {throw new System.ArgumentNullException(Messages.KGOH3JwUyk(71478));}
      if (key == null || ((System.Array)key).Length <= 0) {throw new System.ArgumentNullException(Messages.KGOH3JwUyk(71468));}
      if (iv == null || ((System.Array)iv).Length <= 0) {throw new System.ArgumentNullException(Messages.KGOH3JwUyk(71468));}
      System.IO.MemoryStream memoryStream = null;
      System.Security.Cryptography.CryptoStream cryptoStream = null;
      System.IO.StreamReader reader = null;
      System.Security.Cryptography.RijndaelManaged algorithm = null;
      string plainText = null;
      try {
        algorithm = new System.Security.Cryptography.RijndaelManaged();
        SetKey(algorithm, key);
        SetIv(algorithm, iv);
        System.Security.Cryptography.ICryptoTransform decryptor = (System.Security.Cryptography.ICryptoTransform)CreateDecryptor2(algorithm, GetKey(algorithm), GetIv(algorithm));
        // The stream wraps the caller's array directly, so the ciphertext is only read, never
        // changed.
        memoryStream = new System.IO.MemoryStream((byte[])cipherText);
        cryptoStream = new System.Security.Cryptography.CryptoStream((System.IO.Stream)memoryStream, decryptor, System.Security.Cryptography.CryptoStreamMode.Read);
        reader = new System.IO.StreamReader((System.IO.Stream)cryptoStream);
        // StreamReader defaults to UTF-8, matching the writer used by EncryptString.
        plainText = (string)ReadAllText(reader);
      } finally {if (reader != null) {CloseReader(reader);}
      if (cryptoStream != null) {CloseStream(cryptoStream);}
      if (memoryStream != null) {CloseStream(memoryStream);}
      // The finally block runs even when decryption throws, so the exception still reaches the
      // caller after cleanup.
      if (algorithm != null) {ClearAlgorithm(algorithm);}}
      return plainText;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static void SaveToRegistry(object keyName, object valueName, object value) {
      byte[] data = (byte[])EncryptToBytes(value, EncryptionKey, EncryptionIv);
      SetRegistryValue(keyName, valueName, data, Microsoft.Win32.RegistryValueKind.Binary);
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static string LoadFromRegistry(object keyName, object valueName) {
      // Registry.GetValue returns null when the key is missing and the given default when the
      // value is missing. The as cast also turns a non-binary value into null, so all three cases
      // return null.
      byte[] data = GetRegistryValue(keyName, valueName, null) as byte[];
      if (data == null) {return null;}
      return (string)DecryptToString(data, EncryptionKey, EncryptionIv);
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public LicenseValidator() {
      InitializeStartup();
      hEG4S6Kp7XmoemTjSdS(this);
    }
    /// <summary>
    /// With XmlResolver set to null, DTDs and external entities are not fetched while the file
    /// loads.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void LoadXmlFile(object document, object path) {
      ((System.Xml.XmlDocument)document).XmlResolver = null;
      ((System.Xml.XmlDocument)document).Load((string)path);
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static bool IsValidSignedXml(object document) {
      return VerifySignedXml(document);
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object GetDocumentElement(object document) {
      return ((System.Xml.XmlDocument)document).DocumentElement;
    }
    /// <summary>
    /// Returns the first child element with that qualified name, or null. The node argument itself
    /// must not be null.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object GetChildElement(object node, object name) {
      return ((System.Xml.XmlNode)node)[(string)name];
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object GetAttributes(object node) {
      return ((System.Xml.XmlNode)node).Attributes;
    }
    /// <summary>
    /// The attribute collection indexer returns null for an absent name instead of throwing.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object GetNamedAttribute(object attributes, object name) {
      return ((System.Xml.XmlAttributeCollection)attributes)[(string)name];
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object GetNodeValue(object node) {
      return ((System.Xml.XmlNode)node).Value;
    }
    /// <summary>
    /// The string operator compares ordinally and case-sensitively, and handles null on either
    /// side.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static bool IsNotEqual(object left, object right) {
      return (string)left != (string)right;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void LoadSignedXml(object signedXml, object element) {
      ((System.Security.Cryptography.Xml.SignedXml)signedXml).LoadXml((System.Xml.XmlElement)element);
    }
    /// <summary>
    /// Same resolver rule as LoadXmlFile, applied to XML held in a string.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void LoadXmlString(object document, object xml) {
      ((System.Xml.XmlDocument)document).XmlResolver = null;
      ((System.Xml.XmlDocument)document).LoadXml((string)xml);
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void SetCspFlags(object parameters, System.Security.Cryptography.CspProviderFlags flags) {
      ((System.Security.Cryptography.CspParameters)parameters).Flags = flags;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void ImportPublicKey(object algorithm, object xml) {
      ((System.Security.Cryptography.AsymmetricAlgorithm)algorithm).FromXmlString((string)xml);
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static bool VerifySignatureWithKey(object signedXml, object key) {
      return ((System.Security.Cryptography.Xml.SignedXml)signedXml).CheckSignature((System.Security.Cryptography.AsymmetricAlgorithm)key);
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object GetCurrentDomain() {
      return System.AppDomain.CurrentDomain;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object GetSetupInformation(object domain) {
      return ((System.AppDomain)domain).SetupInformation;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object GetApplicationBase(object setup) {
      return ((System.AppDomainSetup)setup).ApplicationBase;
    }
    /// <summary>
    /// Path.Combine returns the second part unchanged when that part is an absolute path.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object CombinePath(object first, object second) {
      return System.IO.Path.Combine((string)first, (string)second);
    }
    /// <summary>
    /// Every licence loaded through this helper goes through signature verification.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object DeserializeLicense(object path) {
      return ParseLicense(path);
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static bool IsXmlFileValid(object path) {
      return VerifyXmlFile(path);
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object ToLicenseInfo(object document) {
      return CreateLicenseInfo(document);
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object GetOuterXml(object node) {
      return ((System.Xml.XmlNode)node).OuterXml;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object ReadValueText(object element) {
      return ReadValue(element);
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static bool IsNullOrEmptyString(object value) {
      return string.IsNullOrEmpty((string)value);
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object ReadAlternateValueText(object element) {
      return ReadAlternateValue(element);
    }
    /// <summary>
    /// Returns false for a null path or an inaccessible directory instead of throwing.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static bool DirectoryExists(object path) {
      return System.IO.Directory.Exists((string)path);
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object FormatMessage(object format, object argument) {
      return string.Format((string)format, argument);
    }
    /// <summary>
    /// Ordinal equality, so only the exact same character sequence counts as equal.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static bool IsStringEqual(object left, object right) {
      return (string)left == (string)right;
    }
    /// <summary>
    /// The pattern is matched only in the given directory, not in subdirectories.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object GetFilesInDirectory(object path, object pattern) {
      return System.IO.Directory.GetFiles((string)path, (string)pattern);
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static bool ApplyAttributes(object license, object deviceId, object product) {
      return ApplyLicenseAttributes(license, deviceId, product);
    }
    /// <summary>
    /// Returns the licence value that ApplyLicenseAttributes compares with the product name.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object GetLicenseData(object license) {
      return ((LicenseInfo)license).kvFyjWXktL();
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static int CompareStrings(object left, object right, bool ignoreCase) {
      return string.Compare((string)left, (string)right, ignoreCase);
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object FormatMessageWithArgs(object format, object first, object second) {
      return string.Format((string)format, first, second);
    }
    /// <summary>
    /// Returns the licence's stored XML content, which is parsed again by each caller.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object GetLicenseContent(object license) {
      return ((LicenseInfo)license).LXQy9qQaLi();
    }
    /// <summary>
    /// Returns the first node matched by the XPath, or null when nothing matches.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object SelectNode(object node, object xpath) {
      return ((System.Xml.XmlNode)node).SelectSingleNode((string)xpath);
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object GetChildNodes(object node) {
      return ((System.Xml.XmlNode)node).ChildNodes;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object GetNodeEnumerator(object nodes) {
      return ((System.Xml.XmlNodeList)nodes).GetEnumerator();
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object GetCurrentItem(object enumerator) {
      return ((System.Collections.IEnumerator)enumerator).Current;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object GetLocalName(object node) {
      return ((System.Xml.XmlNode)node).LocalName;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object GetInnerText(object node) {
      return ((System.Xml.XmlNode)node).InnerText;
    }
    /// <summary>
    /// Trim removes whitespace from both ends, including line breaks around an element's text.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object TrimText(object text) {
      return ((string)text).Trim();
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static bool HasAttributeNamed(object element, object name) {
      return ((System.Xml.XmlElement)element).HasAttribute((string)name);
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object GetAttributeValue(object element, object name) {
      return ((System.Xml.XmlElement)element).GetAttribute((string)name);
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object GetAttributeEnumerator(object attributes) {
      return ((System.Xml.XmlNamedNodeMap)attributes).GetEnumerator();
    }
    /// <summary>
    /// Name includes any namespace prefix, so prefixed attributes keep their prefix in the
    /// dictionary key.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object GetNodeName(object node) {
      return ((System.Xml.XmlNode)node).Name;
    }
    /// <summary>
    /// ToLower without arguments follows the current culture.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object ToLowerText(object text) {
      return ((string)text).ToLower();
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static bool MoveNextItem(object enumerator) {
      return ((System.Collections.IEnumerator)enumerator).MoveNext();
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void DisposeResource(object resource) {
      ((System.IDisposable)resource).Dispose();
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object ConcatStrings(object first, object second) {
      return string.Concat((string)first, (string)second);
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static int GetStringLength(object text) {
      return ((string)text).Length;
    }
    /// <summary>
    /// Setting Key validates the length against the algorithm's legal key sizes.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void SetKey(object algorithm, object key) {
      ((System.Security.Cryptography.SymmetricAlgorithm)algorithm).Key = (byte[])key;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void SetIv(object algorithm, object iv) {
      ((System.Security.Cryptography.SymmetricAlgorithm)algorithm).IV = (byte[])iv;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object GetKey(object algorithm) {
      return ((System.Security.Cryptography.SymmetricAlgorithm)algorithm).Key;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object GetIv(object algorithm) {
      return ((System.Security.Cryptography.SymmetricAlgorithm)algorithm).IV;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object CreateEncryptor2(object algorithm, object key, object iv) {
      return ((System.Security.Cryptography.SymmetricAlgorithm)algorithm).CreateEncryptor((byte[])key, (byte[])iv);
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void WriteText(object writer, object text) {
      ((System.IO.TextWriter)writer).Write((string)text);
    }
    /// <summary>
    /// Closing a writer flushes its buffer into the underlying stream before closing that stream.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void CloseWriter(object writer) {
      ((System.IO.TextWriter)writer).Close();
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void CloseStream(object stream) {
      ((System.IO.Stream)stream).Close();
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void ClearAlgorithm(object algorithm) {
      ((System.Security.Cryptography.SymmetricAlgorithm)algorithm).Clear();
    }
    /// <summary>
    /// MemoryStream.ToArray returns the written bytes even after the stream has been closed.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object ToByteArray(object stream) {
      return ((System.IO.MemoryStream)stream).ToArray();
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object CreateDecryptor2(object algorithm, object key, object iv) {
      return ((System.Security.Cryptography.SymmetricAlgorithm)algorithm).CreateDecryptor((byte[])key, (byte[])iv);
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object ReadAllText(object reader) {
      return ((System.IO.TextReader)reader).ReadToEnd();
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void CloseReader(object reader) {
      ((System.IO.TextReader)reader).Close();
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object EncryptToBytes(object plainText, object key, object iv) {
      return EncryptString(plainText, key, iv);
    }
    /// <summary>
    /// Registry.SetValue opens the root key named in keyName and creates any missing subkeys.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void SetRegistryValue(object keyName, object valueName, object value, Microsoft.Win32.RegistryValueKind kind) {
      Microsoft.Win32.Registry.SetValue((string)keyName, (string)valueName, value, kind);
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object GetRegistryValue(object keyName, object valueName, object defaultValue) {
      return Microsoft.Win32.Registry.GetValue((string)keyName, (string)valueName, defaultValue);
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object DecryptToString(object cipherText, object key, object iv) {
      return DecryptBytes(cipherText, key, iv);
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void InitializeStartup() {
      Startup.x9RxDSHzSr7Po();
    }
    /// <summary>
    /// Fills the array from the static data block identified by the field handle. The array's
    /// element type and length must match that block.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void InitializeArrayData(object array, System.RuntimeFieldHandle field) {
      System.Runtime.CompilerServices.RuntimeHelpers.InitializeArray((System.Array)array, field);
    }
  }
}

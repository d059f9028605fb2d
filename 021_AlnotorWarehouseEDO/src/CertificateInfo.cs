/*
 * Wraps one DER-encoded X.509 certificate and the serial of the device that holds it, and exposes
 * subject, issuer, algorithm, hash and validity data for display and checks. The bytes arrive
 * through a constructor (Base64 text, optionally followed by the device serial) or through the
 * Certificate property, and ToBase64 writes the same "base64$serial" form back. Parsing is lazy.
 * The .NET certificate object supplies the serial, hash, key algorithm and dates. A Java
 * certificate built on first use supplies the subject and issuer name strings, which stringToDict
 * splits into key/value dictionaries read by the field properties. Each parsed object is cached
 * once built, so replacing Certificate later does not refresh values already read.
 */
using Android.Util;
using Java.Security.Cert;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using System.Security.Cryptography;
using X509Certificate = System.Security.Cryptography.X509Certificates.X509Certificate;

namespace Alnotor.Warehouse.EDO
{
    /// <summary>
    /// материал
    /// http://akdi.ru/laborator/598-sertifikat-x509-v3.html
    /// https://ru.wikipedia.org/wiki/Сертификат_открытого_ключа_X.509
    /// </summary>
    public class CertificateInfo
    {

        private string _info;

        /// <summary>
        /// Serial of the device holding the key; it is also the source of Label when no explicit
        /// label is set.
        /// </summary>
        private string _deviceSerial;
        /// <summary>
        /// Raw DER bytes. They stay null when Base64 decoding in a constructor fails; ToBase64 then
        /// returns an empty string and the lazy parsers have no data to build from.
        /// </summary>
        private byte[] _certificate;
        /// <summary>
        /// Explicit label; when null, Label is derived from DeviceSerial instead.
        /// </summary>
        private string _label;

        /// <summary>
        /// поля разобранного сертификата: кому выдан
        /// </summary>
        private Dictionary<string, string> _x509SubjFields;
        /// <summary>
        /// поля разобранного сертификата: кем выдан
        /// </summary>
        private Dictionary<string, string> _x509IssFields;

        /// <summary>
        /// Cached .NET view of _certificate, built on the first access to x509 and never rebuilt.
        /// </summary>
        private X509Certificate _xCert;

        /// <summary>
        /// Cached Java view, used for the subject and issuer name strings and for the public key
        /// format.
        /// </summary>
        private Java.Security.Cert.X509Certificate _javaCertificate;

        /// <summary>
        /// Created on the first JavaCertificate access and reused afterwards.
        /// </summary>
        private CertificateFactory certificateFactory;

        /// <summary>
        /// DateTime.MinValue, the field default, marks the date as not parsed yet; see
        /// EffectiveDate.
        /// </summary>
        private DateTime effectiveDate;

        /// <summary>
        /// Same MinValue marker as effectiveDate, used by ExpirationDate.
        /// </summary>
        private DateTime expirationDate;

        /// <summary>
        /// Maps algorithm OID strings to readable descriptions for KeyAlgorythmDescription; an OID
        /// that is not a key here gives an empty description.
        /// </summary>
        private Dictionary<string, string> algorythms = new Dictionary<string, string>()
        {
            ["1.2.643.2.2.21"] = "ГОСТ 28147-89",
            ["1.2.643.7.1.1.5.1"] = "ГОСТ Р 34.12-2015 Магма",
            ["1.2.643.7.1.1.5.2"] = "ГОСТ Р 34.12-2015 Кузнечик",
            ["1.2.643.2.2.9"] = "Функция хэширования ГОСТ Р 34.11-94",
            ["1.2.643.7.1.1.2.2"] = "Функция хэширования ГОСТ Р 34.11-2012 256 бит",
            ["1.2.643.7.1.1.2.3"] = "Функция хэширования ГОСТ Р 34.11-2012 512 бит",
            ["1.2.643.2.2.20"] = "ГОСТ Р 34.10-94, используемый при экспорте/импорте ключей",
            ["1.2.643.2.2.19"] = "ГОСТ Р 34.10-2001, используемый при экспорте/импорте ключей",
            ["1.2.643.7.1.1.1.1"] = "ЦП ГОСТ Р 34.10-2012 256 бит",
            ["1.2.643.7.1.1.1.2"] = "ЦП ГОСТ Р 34.10-2012 512 бит",
            ["1.2.643.2.2.99"] = "Алгоритм Диффи-Хеллмана на базе потенциальной функции",
            ["1.2.643.2.2.98"] = "Алгоритм Диффи-Хеллмана на базе эллиптической кривой",
            ["1.2.643.7.1.1.6.1"] = "Алгоритм Диффи-Хеллмана на базе эллиптической кривой для ключей длины 256 бит",
            ["1.2.643.7.1.1.6.2"] = "Алгоритм Диффи-Хеллмана на базе эллиптической кривой для ключей длины 512 бит",
            ["1.2.643.2.2.4"] = "ЦП ГОСТ Р 34.10-94",
            ["1.2.643.2.2.3"] = "ЦП ГОСТ Р 34.10-2001",
            ["1.2.643.7.1.1.3.2"] = "ЦП ГОСТ Р 34.10-2012 256 бит",
            ["1.2.643.7.1.1.3.3"] = "ЦП ГОСТ Р 34.10-2012 512 бит",
            ["1.2.643.2.2.34.1"] = "Аудит TLS-трафика",
            ["1.2.643.2.2.34.2"] = "Идентификация пользователя на центре регистрации",
            ["1.2.643.2.2.34.3"] = "Подпись содержимого сервера Интернет",
        };

        /// <summary>
        /// A parameterless constructor is required by XmlSerializer. The serializer fills the
        /// public read/write members that are not marked XmlIgnore: Info, Fingerprint, Certificate
        /// and DeviceSerial.
        /// </summary>
        public CertificateInfo()
        {
        }

        /// <summary>
        /// Accepts the ToBase64 form. Both "|||" and "$" act as separators and empty pieces are
        /// dropped. The first piece is the Base64 certificate, the second (if present) is the
        /// device serial, and further pieces are ignored. Example: "QUJD$77" gives certificate
        /// bytes 41 42 43 hex and serial "77".
        /// </summary>
        public CertificateInfo(string cert)
        {
            string[] c = cert.Split(new string[] { "|||", "$" }, StringSplitOptions.RemoveEmptyEntries);
            // c[0] is read inside the try, so bad Base64 or an input with no non-empty pieces is
            // only logged. Certificate then stays null, and construction does not fail.
            try
            {
                _certificate = Convert.FromBase64String(c[0]);
            }
            catch (Exception e)
            {
                Android.Util.Log.Debug("EDOTAAXCOM", $"{e.GetType()}: {e.Message}");
            }
            if (c.Length > 1)
            {
                _deviceSerial = c[1];
            }
        }

        /// <summary>
        /// Takes the Base64 certificate and the serial separately. A decoding failure is logged and
        /// leaves Certificate null, but the serial is still stored.
        /// </summary>
        public CertificateInfo(string cert, string deviceSerial)
        {
            try
            {
                Android.Util.Log.Debug("CERTIFICATE", "constructiing from " + cert);
                _certificate = Convert.FromBase64String(cert);
                Android.Util.Log.Debug("CERTIFICATE", "GOT ONE!");
            }
            catch (Exception e)
            {
                Android.Util.Log.Debug("EDOTAAXCOM", $"{e.GetType()}: {e.Message}");
            }

            _deviceSerial = deviceSerial;
        }
        /// <summary>
        /// Inverse of the single-string constructor: Base64 bytes, then "$", then the serial, which
        /// becomes empty text if null. With no certificate bytes, nothing is written, not even the
        /// serial.
        /// </summary>
        public virtual string ToBase64()
        {
            if (_certificate == null) return string.Empty;
            return Convert.ToBase64String(_certificate) + "$" + _deviceSerial;
        }


        public string Info
        {
            get
            {
                return _info;
            }
            set
            {
                _info = value;
            }
        }


        /// <summary>
        /// Отпечаток сертификата
        /// </summary>
        public string Fingerprint { get; set; }


        /// <summary>
        /// заданный лейбл, иначе вычисляется из серийника устройства
        /// </summary>
        [XmlIgnore]
        public virtual string Label
        {
            // An explicit label wins even when it is an empty string. Otherwise the label is the
            // number derived from DeviceSerial, and that derivation throws when the serial is null
            // or shorter than four bytes.
            get
            {
                if (_label != null)
                {
                    return _label;
                }
                return transform(DeviceSerial);
            }
            set
            {
                _label = value;
            }
        }

        /// <summary>
        /// Reads the first four bytes of the serial in Encoding.Default as a 32-bit integer in the
        /// machine's byte order and prints it in decimal. Later bytes are ignored, so serials
        /// sharing their first four bytes get the same label. Example on a little-endian device:
        /// "ABCD" gives bytes 41 42 43 44 hex, read as 0x44434241 = 1145258561.
        /// </summary>
        private string transform(string deviceSerial)
        {
            return BitConverter.ToInt32(System.Text.Encoding.Default.GetBytes(deviceSerial), 0).ToString();
        }

        /// <summary>
        /// DER кодированный X.509 сертификат
        /// </summary>
        public byte[] Certificate
        {
            get
            {
                return _certificate;
            }
            // Assigning new bytes does not clear the cached x509 object, the Java certificate or
            // the parsed field dictionaries.
            set
            {
                _certificate = value;
            }
        }

        /// <summary>
        /// серийник устройства
        /// </summary>
        public virtual string DeviceSerial
        {
            get
            {
                return _deviceSerial;
            }
            set
            {
                _deviceSerial = value;
            }
        }

        /// <summary>
        /// серийник сертификата X.509 v3
        /// </summary>
        [XmlIgnore]
        public virtual string Serial
        {
            // Returns the serial number as the hex string produced by the .NET certificate; the
            // first read builds x509.
            get
            {
                return x509?.GetSerialNumberString();
            }
        }


        /// <summary>
        /// возвращает X509 сертификат
        /// </summary>
        [XmlIgnore]
        public X509Certificate x509
        {
            // Built from _certificate on the first read and then kept, so certificate bytes must
            // be present before any property that reads x509 is used.
            get
            {
                if (_xCert == null)
                {
                    _xCert = new X509Certificate(_certificate);
                }
                return _xCert;
            }
        }

        /// <summary>
        /// Exact, case-sensitive lookup in the parsed subject fields. A missing key gives an empty
        /// string rather than null, and the first call triggers parsing of the subject name.
        /// </summary>
        private string x509SubjectFields(string key)
        {
            if (_x509SubjectFields.ContainsKey(key))
            {
                return _x509SubjectFields[key];
            }
            return "";
        }

        /// <summary>
        /// Same lookup for the issuer fields; the first call triggers parsing of the issuer name.
        /// </summary>
        private string x509IssuerFields(string key)
        {
            if (_x509IssuerFields.ContainsKey(key))
            {
                return _x509IssuerFields[key];
            }
            return "";
        }

        /// <summary>
        /// системный сертификат Java
        /// с триггером инициализации
        /// </summary>
        [XmlIgnore]
        private Java.Security.Cert.X509Certificate JavaCertificate
        {
            // Creates the X.509 factory and the Java certificate on first access and reuses both;
            // the factory reads the DER bytes through a MemoryStream over Certificate.
            get
            {
                if (certificateFactory == null)
                {
                    certificateFactory = CertificateFactory.GetInstance("X.509");
                }

                if (_javaCertificate == null)
                {
                    _javaCertificate = (Java.Security.Cert.X509Certificate)certificateFactory.GenerateCertificate(new System.IO.MemoryStream(Certificate));
                }
                return _javaCertificate;
            }
        }


        /// <summary>
        /// разобранные данные из сертификата кому выдан
        /// с триггером инициализации
        /// </summary>
        [XmlIgnore]
        private Dictionary<string, string> _x509SubjectFields
        {
            // Parses the subject name string of the Java certificate once and caches the
            // dictionary. Keys are whatever attribute names appear in that string, so lookups such
            // as the one in INN must match that spelling exactly.
            get
            {
                if (_x509SubjFields == null)
                {
                    _x509SubjFields = stringToDict(JavaCertificate.SubjectDN.ToString());
                }
                return _x509SubjFields;
            }
        }


        /// <summary>
        /// 
        /// разобранные данные из сертификата кем выдан
        /// с триггером инициализации
        /// </summary>
        [XmlIgnore]
        private Dictionary<string, string> _x509IssuerFields
        {
            // Same as the subject dictionary, but built from the issuer name string.
            get
            {
                if (_x509IssFields == null)
                {
                    _x509IssFields = stringToDict(JavaCertificate.IssuerDN.ToString());
                }
                return _x509IssFields;
            }
        }

        /// <summary>
        /// разорнуть строку определённым разделителем в словарь
        /// </summary>
        /// <param name="rawData"></param>
        /// <returns></returns>
        private Dictionary<string, string> stringToDict(string rawData)
        {
            // Splits a comma-separated name string into key/value pairs with a small state
            // machine. In key mode every space is dropped and "=" switches to value mode. In value
            // mode leading spaces are skipped and an opening double quote starts quoted mode, in
            // which commas are kept as text. An unquoted comma stores the pair and returns to key
            // mode. A repeated key keeps its last value. Example: CN="Foo, Bar", O=X gives CN →
            // Foo, Bar and O → X.
            Dictionary<string, string> dict = new Dictionary<string, string>();
            bool GettingKey = true;
            bool GettingQuoted = false;
            string key = "";
            string value = "";
            for (int i = 0; i < rawData.Length; i++)
            {
                char c = rawData[i];
                if (GettingKey)
                {
                    // Spaces anywhere in a key are removed, so "C N" and "CN" become the same key.
                    if (c == ' ') continue;

                    if (c == '=')
                    {
                        GettingKey = false;
                    }
                    else
                    {
                        key += c;
                    }
                }
                else
                {
                    // Leading spaces before a value are skipped, and a quote counts as opening
                    // only when it is the first character of the value.
                    if (value.Length == 0)
                    {
                        if (c == ' ') continue;

                        if ((c == '"') && (!GettingQuoted))
                        {
                            GettingQuoted = true;
                            continue;
                        }
                    }

                    // если это завершающая кавычка, возможно это конец значения:
                    // проверим, что после неё идут только пробелы и запятая,
                    // тогда кавычку в значении не учитываем;
                    // иначе кавычка останется в значении как есть
                    if (c == '"' && GettingQuoted)
                    {
                        // Looks past the quote over spaces. A comma or the end of the text leaves
                        // checkedPoer true; any other character sets it false, and the quote is
                        // then kept as part of the value. The break inside the switch only leaves
                        // the switch, and the break after it ends the scan at the first non-space
                        // character.
                        var checkedPoer = true;
                        int j = i + 1;
                        for (; j < rawData.Length; j++)
                        {
                            switch (rawData[j])
                            {
                                case ' ':
                                    continue;
                                case ',':
                                    break;
                                default:
                                    checkedPoer = false;
                                    break;
                            }
                            break;
                        }

                        // When the quote is followed by a comma, c becomes that comma and i jumps
                        // to it. The comma branch below then stores the pair and the quote itself
                        // is not added.
                        if (checkedPoer)
                        {
                            if (j < rawData.Length) c = rawData[j];
                            i = j;
                            GettingQuoted = false;
                        }
                    }


                    // Commas inside quotes are kept as text, and outside quotes they end the
                    // value. Spaces before an unquoted comma stay in the value: "O=X ," stores "X
                    // ".
                    if (c != ','||GettingQuoted)
                    {
                        value += c;
                    }
                    else 
                    {
                        // A value starting with "#" is decoded after dropping its first five
                        // characters: the remaining hex digits are paired into bytes and read as
                        // text with Encoding.Default.
                        if (value.StartsWith("#"))
                        {
                            value = System.Text.Encoding.Default.GetString(StringToByteArray(value.Substring(5)));
                        }

                        // Turns escaped quotes back into plain ones. Example: CN="a\"b", O=X
                        // stores a"b for CN, because the lookahead after the inner quote finds b
                        // and keeps that quote in the value.
                        value = value.Replace("\\\"", "\"");
                        dict[key] = value;

                        GettingKey = true;
                        GettingQuoted = false;
                        key = "";
                        value = "";
                    }

                }
            }
            // The last pair has no trailing comma and is stored after the loop. Hex decoding runs
            // only when both key and value are non-empty, but the pair is stored regardless, so an
            // empty input yields one entry with an empty key and empty value.
            if (!string.IsNullOrEmpty(key) && !string.IsNullOrEmpty(value))
            {
                if (value.StartsWith("#"))
                {
                    value = System.Text.Encoding.Default.GetString(StringToByteArray(value.Substring(5)));
                }
            }
            value = value.Replace("\\\"", "\"");
            dict[key] = value;
            return dict;
        }



        /// <summary>
        /// Converts hex text to bytes, two characters per byte, starting at index 0: "4142" gives
        /// 0x41, 0x42. An odd length makes the last Substring throw, and a non-hex character makes
        /// Convert.ToByte throw.
        /// </summary>
        public static byte[] StringToByteArray(string hex)
        {
            return Enumerable.Range(0, hex.Length)
                .Where(x => x % 2 == 0)
                .Select(x => Convert.ToByte(hex.Substring(x, 2), 16))
                .ToArray();
        }

        /// <summary>
        /// отображаемого имя сертификата
        /// </summary>
        [XmlIgnore]
        public virtual string CN
        {
            get
            {
                return this.x509SubjectFields("CN");
            }
        }

        [XmlIgnore]
        public virtual string Name
        {
            get
            {
                return CN;
            }
        }
        /// <summary>
        /// фамилия владельца сертификата
        /// </summary>
        [XmlIgnore]
        public virtual string SN
        {
            // Takes the SN attribute and falls back to SURNAME when SN is missing or empty, so
            // either attribute name is accepted.
            get
            {
                var res = this.x509SubjectFields("SN");
                if (string.IsNullOrEmpty(res)) res = this.x509SubjectFields("SURNAME");

                return res;
            }
        }

        /// <summary>
        /// имя владельца сертификата
        /// </summary>
        [XmlIgnore]
        public virtual string G
        {
            // Takes G and falls back to GIVENNAME when G is missing or empty.
            get
            {
                var res = this.x509SubjectFields("G");
                if (string.IsNullOrEmpty(res)) res = this.x509SubjectFields("GIVENNAME");

                return res;
            }
        }

        /// <summary>
        /// объединённое имя фамилия владельца сертификата
        /// </summary>
        [XmlIgnore]
        public virtual string Owner
        {
            // Surname and given name joined by one space; with both empty, the result is a single
            // space.
            get
            {
                return SN + " " + G;
            }
        }

        /// <summary>
        /// страна владельца сертификата
        /// </summary>
        [XmlIgnore]
        public virtual string C
        {
            get
            {
                return this.x509SubjectFields("C");
            }
        }
        /// <summary>
        /// регион владельца сертификата
        /// </summary>
        [XmlIgnore]
        public virtual string S
        {
            get
            {
                return this.x509SubjectFields("S");
            }
        }

        /// <summary>
        /// город владельца сертификата
        /// </summary>
        [XmlIgnore]
        public virtual string L
        {
            get
            {
                return this.x509SubjectFields("L");
            }
        }
        /// <summary>
        /// улица владельца сертификата
        /// </summary>
        [XmlIgnore]
        public virtual string STREET
        {
            get
            {
                return this.x509SubjectFields("STREET");
            }
        }

        /// <summary>
        /// объединённый адрес
        /// всё, что известно из сертификата
        /// </summary>
        [XmlIgnore]
        public virtual string Address
        {
            // Country, region and city each get a trailing comma only when present and disappear
            // when empty, but the spaces between them stay. Example: C "A", empty S, L "B" and
            // STREET "D" give "A,  B, D".
            get
            {
                return $"{fieldWithComments("", C, ",")} {fieldWithComments("", S, ",")} {fieldWithComments("", L, ",")} {STREET}";
            }
        }

        /// <summary>
        /// Wraps a non-empty value in a prefix and suffix and returns an empty string for null or
        /// empty, so absent parts add no label or punctuation. The return type is object, but the
        /// result is only used inside string interpolation.
        /// </summary>
        private object fieldWithComments(string v1, string c, string v2)
        {
            return string.IsNullOrEmpty(c) ? string.Empty : (v1 + c + v2);
        }

        /// <summary>
        /// 
        /// организация (кому выдан)
        /// </summary>
        [XmlIgnore]
        public virtual string O
        {
            get
            {
                return this.x509SubjectFields("O");
            }
        }

        /// <summary>
        /// 
        /// ИНН организации (кому выдан)
        /// </summary>
        [XmlIgnore]
        public virtual string INN
        {
            get
            {
                // The key is the attribute name written as its OID, and it must match the spelling
                // in the subject name string exactly.
                return this.x509SubjectFields("OID.1.2.643.3.131.1.1");
            }
        }


        /// <summary>
        /// 
        /// ОГРН организации (кому выдан)
        /// </summary>
        [XmlIgnore]
        public virtual string OGRN
        {
            get
            {
                return this.x509SubjectFields("OID.1.2.643.100.1");
            }
        }

        /// <summary>
        /// эмейл организации (кому выдан)
        /// </summary>
        [XmlIgnore]
        public virtual string E
        {
            get
            {
                return this.x509SubjectFields("E");
            }
        }

        /// <summary>
        /// 
        /// объединение организации, инн и огрн (кому выдан)
        /// </summary>
        [XmlIgnore]
        public virtual string Organisation
        {
            get
            {
                // O, then "INN " plus INN, then "OGRN " plus OGRN, each omitted when empty.
                // Example: O "Q", INN "1" and no OGRN give "Q,  INN 1, " with the trailing space
                // left over.
                return $"{fieldWithComments("", O, ",")}  {fieldWithComments("INN ", INN, ",")} {fieldWithComments("OGRN ", OGRN, "")}";
            }
        }

        /// <summary>
        /// организация (кем выдан)
        /// </summary>
        [XmlIgnore]
        public virtual string IssuerO
        {
            get
            {
                return this.x509IssuerFields("O");
            }
        }


        [XmlIgnore]
        public virtual string SurnameAndGivenName
        {
            get
            {
                // Produces the same text as Owner.
                return SN + " " + G;
            }
        }

        /// <summary>
        /// имя, выдавшее сертификат
        /// </summary>
        [XmlIgnore]
        public virtual string IssuerCN
        {
            get
            {
                return this.x509IssuerFields("CN");
            }
        }

        /// <summary>
        /// ИНН выдавшего сертификат
        /// </summary>
        [XmlIgnore]
        public virtual string IssuerINN
        {
            get
            {
                return this.x509IssuerFields("OID.1.2.643.3.131.1.1");
            }
        }
        /// <summary>
        /// ОГРН выдавшего сертификат
        /// </summary>
        [XmlIgnore]
        public virtual string IssuerOGRN
        {
            get
            {
                return this.x509IssuerFields("OID.1.2.643.100.1");
            }
        }
        /// <summary>
        /// отделение выдавшего сертификат
        /// </summary>
        [XmlIgnore]
        public virtual string IssuerOU
        {
            get
            {
                return this.x509IssuerFields("OU");
            }
        }
        /// <summary>
        /// страна выдавшего сертификата
        /// </summary>
        [XmlIgnore]
        public virtual string IssuerC
        {
            get
            {
                return this.x509IssuerFields("C");
            }
        }
        /// <summary>
        /// регион выдавшего сертификата
        /// </summary>
        [XmlIgnore]
        public virtual string IssuerS
        {
            get
            {
                return this.x509IssuerFields("S");
            }
        }
        /// <summary>
        /// город выдавшего сертификата
        /// </summary>
        [XmlIgnore]
        public virtual string IssuerL
        {
            get
            {
                return this.x509IssuerFields("L");
            }
        }
        /// <summary>
        /// улица выдавшего сертификата
        /// </summary>
        [XmlIgnore]
        public virtual string IssuerStreet
        {
            get
            {
                return this.x509IssuerFields("STREET");
            }
        }

        /// <summary>
        /// организация выдавшего сертификата
        /// </summary>
        [XmlIgnore]
        public virtual string IssuerOrganisation
        {
            get
            {
                // OU and O are joined without a separator, and the INN/OGRN labels have no space
                // after them. Example: OU "U", O "Q", CN "N", INN "1" and OGRN "2" give "UQ (N),
                // INN1,  OGRN2".
                return $"{IssuerOU}{IssuerO} ({IssuerCN}),  {fieldWithComments("INN",IssuerINN,",")}  {fieldWithComments("OGRN", IssuerOGRN, "")}";
            }
        }

        /// <summary>
        /// адрес выдавшего сертификата
        /// </summary>
        [XmlIgnore]
        public virtual string IssuerAddress
        {
            get
            {
                // Country, then the region in parentheses with a trailing comma, then the street.
                // Example: C "A", S "B" and STREET "D" give "A (B,) D".
                return $"{IssuerC} ({fieldWithComments("", IssuerS,",")}) {IssuerStreet}";
            }
        }

        /// <summary>
        /// формат кодирования открытого ключа сертификата
        /// </summary>
        [XmlIgnore]
        public virtual string PublicKeyString
        {
            get
            {
                // Returns the name of the public key's encoding format as reported by Java, not
                // the key itself; the first read builds the Java certificate.
                return JavaCertificate.PublicKey.Format;
            }
        }


        /// <summary>
        /// проверка идентификатора алгоритма, по которому изготовлен сертификат
        /// 1.2.643.7.1.1.1.1 -- ГОСТ Р 34.10-2012 256 бит или 1.2.643.7.1.1.1.2 ГОСТ Р 34.10-2012 512 бит
        /// </summary>
        [XmlIgnore]
        public virtual bool ValidAlgorythm
        {
            get
            {
                // Only these two OIDs pass. Every other key algorithm OID gives false, including
                // ones that the algorythms table describes.
                return this.KeyAlgorythmOID == "1.2.643.7.1.1.1.1" || this.KeyAlgorythmOID == "1.2.643.7.1.1.1.2";
            }
        }

        /// <summary>
        /// идентификатор алгоритма, по которому изготовлен сертификат
        /// </summary>
        [XmlIgnore]
        public virtual string KeyAlgorythmOID
        {
            get
            {
                // OID string of the key algorithm as read by the .NET certificate; the first read
                // builds x509.
                return x509.GetKeyAlgorithm();
            }
        }


        /// <summary>
        /// Описание алгоритма, по которому изготовлен сертификат
        /// переводится значение из KeyAlgorythmOID
        /// </summary>
        [XmlIgnore]
        public virtual string KeyAlgorythmDescription
        {
            get
            {
                // An OID that is not in the algorythms table gives an empty string.
                var id = x509.GetKeyAlgorithm();
                if (algorythms.ContainsKey(id)) return algorythms[id];
                return "";
            }
        }

        /// <summary>
        /// хэш сертификата
        /// </summary>
        [XmlIgnore]
        public virtual string Hash
        {
            get
            {
                // Returns the hex SHA-1 hash of the certificate. Any failure, including missing
                // certificate bytes, returns the literal "HASHSTRING" instead of throwing.
                try
                {
                    return x509.GetCertHashString();
                }
                catch { return "HASHSTRING"; }
            }
        }


        /// <summary>
        /// дата начала действия сертификата
        /// </summary>
        [XmlIgnore]
        public virtual DateTime EffectiveDate
        {
            get
            {
                // The string is parsed once with DateTime.Parse, which follows the current
                // culture, and the result is cached; the MinValue check decides whether parsing is
                // still needed.
                if (effectiveDate == DateTime.MinValue) effectiveDate = DateTime.Parse(EffectiveDateS);
                return effectiveDate;
            }
        }

        /// <summary>
        /// дата начала действия сертификата строка
        /// </summary>
        [XmlIgnore]
        public virtual string EffectiveDateS
        {
            get
            {
                return x509.GetEffectiveDateString();
            }
        }


        /// <summary>
        /// дата окончания действия сертификата
        /// </summary>
        [XmlIgnore]
        public virtual DateTime ExpirationDate
        {
            get
            {
                // Parsed and cached the same way as EffectiveDate.
                if (expirationDate == DateTime.MinValue) expirationDate = DateTime.Parse(ExpirationDateS);
                return expirationDate;
            }
        }
        [XmlIgnore]
        public virtual string ExpirationDateS
        {
            get
            {
                return x509.GetExpirationDateString();
            }
        }

        [XmlIgnore]
        public virtual bool IsValidByDate
        {
            get
            {
                // Checks against the device's local clock at the moment of the call.
                return IsValidAt(DateTime.Now);
            }
        }


        /// <summary>
        /// The start is inclusive and the end exclusive: exactly at EffectiveDate the result is
        /// true, exactly at ExpirationDate it is false. Because the date properties are virtual,
        /// overrides in derived classes decide the window.
        /// </summary>
        public bool IsValidAt(DateTime now)
        {
            return now >= this.EffectiveDate && now < this.ExpirationDate;
        }
    }
}

/*
 * Converts a tag's memory bank between raw bits and a list of data elements, with errors kept on
 * the result rather than thrown. The Decode overloads wrap their input in a bit stream.
 * Decode_Private reads the DSFID byte and hands Iso28560 non-directory data to
 * Decode_NonDirectory, which calls ReadDataElement until an OID of 0 or the end of the stream.
 * Each value is read by its OID's DecodeHandler or by ReadCompactedValue. Encoding mirrors this:
 * Encode_Private writes the DSFID byte, then WriteDataElement picks a compaction scheme and writes
 * each valid element. ReadISIL and WriteISIL use three shift/latch character tables built in the
 * static constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MelleVia;
using MelleVia.BinaryCoding;

namespace MelleVia.ISO
{

    /// <summary>
    /// Тег Smart Label (ISO/IEC 14443, ISO/IEC 15693, etc.)
    /// </summary>
    public class MemoryBank
    {
        /// <summary>
        /// Null means no error. Decode_NonDirectory fills it from element errors, joined with "; ",
        /// or from an exception message, and FromError sets it directly.
        /// </summary>
        internal string errorString = null;
        /// <summary>
        /// Starts true and is combined with errorString in IsValid, so both conditions must hold
        /// for the bank to count as valid.
        /// </summary>
        internal bool isValid = true;
        /// <summary>
        /// True если данные успешно декодированы
        /// </summary>
        public bool IsValid
        {
            // Only a null errorString counts as no error, so an empty error string still makes the
            // bank invalid. A bank from FromError is invalid for any non-null message.
            get { return isValid && errorString == null; }
        }

        /// <summary>
        /// Описание ошибки при декодировании
        /// </summary>
        public string ErrorString
        {
            get { return errorString; }
        }

        /// <summary>
        /// Holds the default DSFID until the internal constructor replaces it. Encode_Private reads
        /// its AccessMethod and DataFormat, and Decode_NonDirectory sets AccessMethod to
        /// NonDirectory.
        /// </summary>
        BinaryCoding.DSFID dsfid = new BinaryCoding.DSFID ();
        internal BinaryCoding.DSFID DSFID
        {
            get { return dsfid; }
        }

        /// <summary>
        /// Decode_NonDirectory fills this in read order, including elements that carry an
        /// ErrorString. Encode_NonDirectory writes back only the valid ones, in the same order.
        /// </summary>
        DataElementCollection dataElements = new DataElementCollection ();
        /// <summary>
        /// Set only by the Decode overloads, after decoding. It stays null for banks built through
        /// Decode(IBitStream, AccessMethod, DataFormat) or FromError.
        /// </summary>
        string binaryString;

        /// <summary>
        /// Used by Decode_NonDirectory, which passes a DSFID whose AccessMethod is NonDirectory and
        /// whose DataFormat is the one read or given.
        /// </summary>
        internal MemoryBank (BinaryCoding.DSFID dsfid)
        {
            this.dsfid = dsfid;
        }

        /// <summary>
        /// Leaves the DSFID at its default and the element list empty, so the bank carries nothing
        /// but its message.
        /// </summary>
        MemoryBank (string errorString)
        {
            this.errorString = errorString;
        }

        /// <summary>
        /// Строка в бинарном виде, (e.g. "10101111000000000000000001111100")
        /// </summary>
        public string BinaryString
        {
            get { return binaryString; }
        }

        /// <summary>
        /// Список блоков данных верхнего (адресного) уровня
        /// </summary>
        public DataElementCollection DataElements
        {
            get { return dataElements; }
        }

        /// <summary>
        /// Вывести содержимое тега в виде текста
        /// </summary>
        public override string ToString ()
        {
            // A bank with an error prints its message. Otherwise it falls back to object.ToString.
            if (errorString != null)
                return errorString;
            return base.ToString ();
        }

        /// <summary>
        /// Декодировать содержимое тега из шестнадцатеричную строку
        /// </summary>
        /// <param name="hexString">Шестнадцатеричная строка, принятая от устройства</param>
        public static MemoryBank Decode (string hexString)
        {
            // Defaults throwException to true.
            return Decode (hexString, true);
        }

        /// <summary>
        /// Декодировать содержимое тега из шестнадцатеричную строку
        /// </summary>
        /// <param name="hexString">Шестнадцатеричная строка, принятая от устройства</param>
        public static MemoryBank Decode (string hexString, bool throwException)
        {
            // The hex text is parsed by the BitStream constructor. binaryString keeps the caller's
            // hex string exactly as passed, even when decoding fails and an error bank is
            // returned.
            MemoryBank result = BinaryCoding.Decode_Private (new BitStream (hexString), throwException);
            result.binaryString = hexString;
            return result;
        }

        /// <summary>
        /// Декодировать содержимое тега из массива байт 
        /// </summary>
        /// <param name="bytes">массив байт, принятых от устройства</param>
        public static MemoryBank Decode (byte[] bytes, bool throwException)
        {
            // Routes to Decode(byte[]), which wraps the bytes in a BitStream.
            return Decode (bytes);
        }

        /// <summary>
        /// Декодировать содержимое тега из массива байт 
        /// </summary>
        /// <param name="bytes">массив байт, принятых от устройства</param>
        public static MemoryBank Decode (byte[] bytes)
        {
            // Handing the BitStream on as an IBitStream sends it to the stream overload, which
            // decodes it and records binaryString.
            return Decode ((IBitStream)new BitStream (bytes));
        }

        /// <summary>
        /// Декодировать содержимое тега из битового потока 
        /// </summary>
        /// <param name="stream">битовый поток</param>
        public static MemoryBank Decode (IBitStream stream)
        {
            MemoryBank result = BinaryCoding.Decode_Private (stream, true);
            // Taken after decoding, from whatever the stream's ToString returns.
            result.binaryString = stream.ToString ();
            return result;
        }

        /// <summary>
        /// Закодировать этот MemoryBank в массив байт
        /// </summary>
        public byte[] Encode ()
        {
            // Equivalent to Encode(false): no word alignment is requested.
            return Encode (false);
        }

        /// <summary>
        /// Закодировать этот MemoryBank в массив байт
        /// </summary>
        public byte[] Encode (bool alignToWords)
        {
            // The result starts with the DSFID byte, followed by the data elements.
            return BinaryCoding.Encode_Private (this, alignToWords);
        }

        /// <summary>
        /// The data elements with the DSFID byte in front or, when writeDsfid is false, without it (a library UII in the
        /// EPC bank, whose AFI stands for it), as LibraryUii asks; written from that call.
        /// </summary>
        public byte[] Encode (bool alignToWords, bool writeDsfid)
        {
            // With the DSFID requested this is the same as Encode(alignToWords). Without it, the
            // element bits go straight into a fresh stream and no access-method check is made.
            if (writeDsfid)
                return Encode (alignToWords);
            BitStream bits = new BitStream ();
            BinaryCoding.Encode_NonDirectory (bits, this, alignToWords);
            return bits.ToBytesArray ();
        }

        /// <summary>
        /// Data elements that follow no DSFID byte, their format given by the caller (Uii decodes a library UII so);
        /// written from that call. Only the non-directory ISO 28560 format is decoded, as with a DSFID.
        /// </summary>
        public static MemoryBank Decode (IBitStream stream, global::MelleVia.ISO.DSFID.AccessMethod accessMethod, global::MelleVia.ISO.DSFID.DataFormat dataFormat)
        {
            // Both checks throw NotImplementedException before any bits are read, so only
            // NonDirectory with Iso28560 reaches the decoder.
            if (accessMethod != global::MelleVia.ISO.DSFID.AccessMethod.NonDirectory)
                throw new NotImplementedException (string.Format (SR.accessMethod_not_implemented, accessMethod.ToString ()));
            if (dataFormat != global::MelleVia.ISO.DSFID.DataFormat.Iso28560)
                throw new NotImplementedException (string.Format (SR.dataFormat_not_implemented, dataFormat.ToString ()));
            // Unlike Decode_Private, this path is not wrapped in a try/catch. Errors inside
            // elements still end up in the returned bank's errorString.
            return BinaryCoding.Decode_NonDirectory (stream, dataFormat, RootOid.ISO28560);
        }

        /// <summary>
        /// Создать MemoryBank, содержащий только error string. Это может быть удобно при ошибках.
        /// </summary>
        public static MemoryBank FromError (string error)
        {
            // Goes through the private constructor, so the result has no elements, a default DSFID
            // and IsValid false.
            return new MemoryBank (error);
        }

        /// <summary>
        /// Кодирование блоков данных в MemoryBank
        /// </summary>
        public class BinaryCoding
        {
            #region Constants
            /// <summary>
            /// ReadISIL compares each decoded character with this value. None of the three Lookup
            /// tables built in the static constructor maps a code to it.
            /// </summary>
            const char Null = '\0';

            /// <summary>
            /// Latch and shift markers are stored in the Lookup tables as ordinary chars. ReadISIL
            /// and WriteISIL recognise them by value, so they must not equal any real character in
            /// the three sets.
            /// </summary>
            const char LatchLower = '\u00FA';
            const char ShiftLower = '\u00FB';

            const char LatchNumeric = '\u00FC';
            const char ShiftNumeric = '\u00FD';

            const char LatchUpper = '\u00FE';
            const char ShiftUpper = '\u00FF';

            /// <summary>
            /// Range limits for DetermineCompactionScheme and the Write*String methods. Every upper
            /// bound except ansiMaxChar is tested with &gt;=, so it is excluded: the 5-bit range
            /// accepted is 'A'..'^', the 6-bit range ' '..'^' and the ASCII range '\0'..'}'.
            /// </summary>
            const char fiveBitsMinChar = 'A';
            const char fiveBitsMaxChar = '_';

            const char sixBitsMinChar = ' ';
            const char sixBitsMaxChar = '_';

            const char asciiMinChar = '\0';
            const char asciiMaxChar = '~';

            const char ansiMinChar = '\0';
            const char ansiMaxChar = '\u00FF';
            #endregion

            /// <summary>
            /// A two-way table for one ISIL character set, mapping code to char and char to code.
            /// It also records the code width in bits and the marker chars that shift or latch into
            /// this set.
            /// </summary>
            class Lookup
            {
                /// <summary>
                /// The widths used are 5 for the two letter sets and 4 for the numeric set.
                /// ReadISIL and WriteISIL read and write exactly Width bits per code.
                /// </summary>
                public Lookup (int width, char shiftTo, char latchTo)
                {
                    Width = width;
                    ShiftTo = shiftTo;
                    LatchTo = latchTo;
                }

                int width;
                public int Width
                {
                    get { return width; }
                    private set { width = value; }
                }

                char shiftTo;
                public char ShiftTo
                {
                    get { return shiftTo; }
                    private set { shiftTo = value; }
                }

                char latchTo;
                public char LatchTo
                {
                    get { return latchTo; }
                    private set { latchTo = value; }
                }

                /// <summary>
                /// Add keeps both dictionaries in step. Dictionary.Add throws on a duplicate key,
                /// so each code and each char can appear only once per set.
                /// </summary>
                Dictionary<byte, char> byteToChar = new Dictionary<byte, char> ();
                Dictionary<char, byte> charToByte = new Dictionary<char, byte> ();

                /// <summary>
                /// Both indexers throw KeyNotFoundException for a missing entry. WriteISIL calls
                /// Contains before indexing by a character.
                /// </summary>
                public byte this[char c]
                {
                    get { return charToByte[c]; }
                }

                public char this[byte b]
                {
                    get { return byteToChar[b]; }
                }

                /// <summary>
                /// Checks the char-to-code side only. WriteISIL uses it to validate input and to
                /// choose a set.
                /// </summary>
                public bool Contains (char c)
                {
                    return charToByte.ContainsKey (c);
                }

                public void Add (byte b, char c)
                {
                    charToByte.Add (c, b);
                    byteToChar.Add (b, c);
                }

                /// <summary>
                /// Takes the code as a string of '0' and '1', for example "11011", converted by
                /// FromBinary.
                /// </summary>
                public void Add (string bits, char c)
                {
                    Add (FromBinary (bits), c);
                }

                // Лексикографические диапазоны - удобные сокращения для комбинаций строк типа "010101"
                // Выражает значения между bitsA и bitsZ
                public void Add (string bitsA, char cA, string bitsZ, char cZ)
                {
                    // Maps a consecutive run of codes to consecutive chars. Example: "00001" 'A'
                    // to "11010" 'Z' covers codes 1..26 and gives 'A'..'Z'.
                    byte characterA = FromBinary (bitsA);
                    byte characterZ = FromBinary (bitsZ);
                    // The code and the char advance together, so the run holds only when both
                    // ranges have the same length.
                    for (byte character = characterA; character <= characterZ; character++ , cA++)
                        Add (character, cA);
                }

                // Конвертирует строку с символами "1" и "0" в byte
                public static byte FromBinary (string bits)
                {
                    // The first char is taken as the most significant bit. Example: "11011" starts
                    // with bit = 16 and adds 16 + 8 + 2 + 1 = 27. Strings longer than 8 chars do
                    // not fit the byte result.
                    byte value = 0;
                    byte bit = (byte)(1 << (bits.Length - 1));
                    foreach (char c in bits)
                    {
                        if (c == '1')
                            value |= bit;
                        bit >>= 1;
                    }
                    return value;
                }
            }
            /// <summary>
            /// The uppercase set is the starting set for both ReadISIL and WriteISIL.
            /// </summary>
            static Lookup UppercaseSet = new Lookup (5, ShiftUpper, LatchUpper);
            static Lookup LowercaseSet = new Lookup (5, ShiftLower, LatchLower);
            static Lookup NumericSet = new Lookup (4, ShiftNumeric, LatchNumeric);

            /// <summary>
            /// Fills the three tables. In the 5-bit sets, code 0 is '-', codes 1..26 are letters,
            /// 27 is ':' or '/', and 28..31 are switch codes. In the numeric set, 0..9 are digits,
            /// 10 is '-', 11 is ':', and 12..15 are switch codes.
            /// </summary>
            static BinaryCoding ()
            {
                UppercaseSet.Add ("00000", '-');
                UppercaseSet.Add ("00001", 'A', "11010", 'Z');
                UppercaseSet.Add ("11011", ':');
                // Each set holds the latch and shift codes of the two other sets but not of
                // itself. WriteISIL looks up a switch code only when the target set differs from
                // the current one.
                UppercaseSet.Add ("11100", LatchLower);
                UppercaseSet.Add ("11101", ShiftLower);
                UppercaseSet.Add ("11110", LatchNumeric);
                UppercaseSet.Add ("11111", ShiftNumeric);

                LowercaseSet.Add ("00000", '-');
                LowercaseSet.Add ("00001", 'a', "11010", 'z');
                LowercaseSet.Add ("11011", '/');
                LowercaseSet.Add ("11100", LatchUpper);
                LowercaseSet.Add ("11101", ShiftUpper);
                LowercaseSet.Add ("11110", LatchNumeric);
                LowercaseSet.Add ("11111", ShiftNumeric);

                NumericSet.Add ("0000", '0', "1001", '9');
                NumericSet.Add ("1010", '-');
                NumericSet.Add ("1011", ':');
                NumericSet.Add ("1100", LatchUpper);
                NumericSet.Add ("1101", ShiftUpper);
                NumericSet.Add ("1110", LatchLower);
                NumericSet.Add ("1111", ShiftLower);
            }
            #region Private code
            /// <summary>
            /// Any exception, including NotImplementedException for an unsupported format or access
            /// method, is caught and returned as a FromError bank. A failure therefore shows up as
            /// IsValid false, not as a throw.
            /// </summary>
            internal static MemoryBank Decode_Private (IBitStream bits, bool throwException)
            {
                try
                {
                    // The DSFID byte is read as 5 bits of data format, 1 lock bit and 2 bits of
                    // access method, in that order. Encode_Private writes them in the same order.
                    global::MelleVia.ISO.DSFID.DataFormat dataFormat = (global::MelleVia.ISO.DSFID.DataFormat)(byte)bits.Read (5);
                    bool lockDSFID = bits.Read ();
                    global::MelleVia.ISO.DSFID.AccessMethod accessMethod = (global::MelleVia.ISO.DSFID.AccessMethod)(byte)bits.Read (2);

                    // Популярные схемы
                    if (dataFormat == global::MelleVia.ISO.DSFID.DataFormat.Iso28560)
                    {
                        if (accessMethod != global::MelleVia.ISO.DSFID.AccessMethod.NonDirectory)
                            throw new NotImplementedException (string.Format (SR.accessMethod_not_implemented, accessMethod.ToString ()));
                        // The stream is now positioned just after the DSFID byte, at the first
                        // element's precursor.
                        return Decode_NonDirectory (bits, dataFormat, RootOid.ISO28560);
                    }
                    throw new NotImplementedException (string.Format (SR.dataFormat_not_implemented, dataFormat.ToString ()));
                }
                catch (Exception ex)
                {
                    // The error bank carries the message only. Elements decoded before the failure
                    // are not kept.
                    return FromError (ex.Message);
                }
            }

            internal static MemoryBank Decode_NonDirectory (IBitStream bits, global::MelleVia.ISO.DSFID.DataFormat dataFormat, RootOid standard)
            {
                // The DSFID records the data format and NonDirectory. The lock bit read by
                // Decode_Private is not kept.
                MemoryBank result = new MemoryBank (new BinaryCoding.DSFID ()
                {
                    DataFormat = dataFormat,
                    AccessMethod = global::MelleVia.ISO.DSFID.AccessMethod.NonDirectory,
                });
                // Stops at the end of the stream, at an OID 0 terminator (a null from
                // ReadDataElement), or at the first exception.
                while (!bits.IsEOF ())
                {
                    try
                    {
                        // An element that fails to decode is still added, carrying its
                        // ErrorString. Its message is appended to the bank's errorString, so the
                        // bank becomes invalid while later elements are still read.
                        DataElement dataElement = ReadDataElement (bits, global::MelleVia.ISO.DSFID.AccessMethod.NonDirectory, standard);
                        if (dataElement == null)
                            break;
                        result.dataElements.Add (dataElement);
                        if (dataElement.ErrorString != null)
                            if (string.IsNullOrEmpty (result.errorString))
                                result.errorString = dataElement.ErrorString;
                            else
                                result.errorString += "; " + dataElement.ErrorString;
                    }
                    catch (Exception ex)
                    {
                        // Replaces any messages gathered so far. The elements already added are
                        // kept.
                        result.errorString = ex.Message;
                        break;
                    }
                }
                return result;
            }

            static DataElement ReadDataElement (IBitStream bits, global::MelleVia.ISO.DSFID.AccessMethod accessMethod, RootOid standard)
            {
                // The precursor holds a 4-bit OID, a 3-bit compaction code and a lock flag.
                // Optional fields follow: an 8-bit offset byte if the lock flag is set, then an
                // 8-bit OID if the 4-bit OID is 15, then an 8-bit length in bytes and the value.
                // Example: a precursor of 0x12 gives OID 1, compaction 1 (Integer) and no lock.
                int oid = (int)(uint)bits.Read (4);

                // Конец данных
                if (oid == 0)
                    return null;

                RelativeOid relativeOid = null;
                DataElement dataElement = null;
                // OIDs 1..14 are looked up here. 15 is an escape whose real OID follows later in
                // the precursor.
                if (oid < 15)
                    relativeOid = RelativeOid.GetOid (standard, oid);

                try
                {
                    // The compaction code is used only when the OID has no DecodeHandler.
                    int compactionCode = (int)(uint)bits.Read (3);
                    bool lockDataElement = bits.Read ();
                    byte trailerLockBitsCount = 0;
                    // The offset byte is read to keep the stream aligned. Its value is not used
                    // afterwards.
                    if (lockDataElement)
                    {
                        trailerLockBitsCount = (byte)bits.Read (8);
                    }

                    if (oid == 15)
                    {
                        // The extended OID comes after the offset byte. WriteDataElement writes
                        // them in the same order.
                        oid = (int)(uint)bits.Read (8);
                        relativeOid = RelativeOid.GetOid (standard, oid);
                    }

                    // OIDs with no definition still decode, under the name "Unknown", so that
                    // later elements stay readable.
                    if (relativeOid == null)
                        relativeOid = new RelativeOid (standard, oid, "Unknown", SR.Unknown);

                    dataElement = new DataElement (relativeOid, null);

                    // Декодировать значение
                    byte lengthInBytes = (byte)bits.Read (8);
                    // Example: a length byte of 3 means 24 value bits.
                    int lengthInBits = lengthInBytes * 8;


                    // Недостаточно данных
                    if (bits.ReadOffset + lengthInBits > bits.Length)
                    {
                        // The value runs past the end of the stream. The element keeps the error
                        // and whatever bytes remain, and consuming the rest lets the outer loop
                        // end at EOF.
                        dataElement.ErrorString = string.Format (SR.Unexpected_end_of_memory_bank, relativeOid.Name, relativeOid.Oid, bits.Length);
                        dataElement.NativeBytes = HexString.GetBytes (bits.ReadToEnd ());
                    }
                    else
                    {
                        try
                        {
                            // The raw bytes are taken with PeekBytes before the value is read from
                            // the same position, so NativeBytes holds the undecoded bytes.
                            dataElement.NativeBytes = bits.PeekBytes (lengthInBits);
                            // A DecodeHandler gets the stream and the value length in bits. It
                            // must consume exactly those bits, because the next precursor is read
                            // from wherever it stops.
                            if (dataElement.RelativeOid.DecodeHandler != null)
                                dataElement.Value = dataElement.RelativeOid.DecodeHandler (bits, lengthInBits);
                            else
                                dataElement.Value = ReadCompactedValue (bits, lengthInBits, compactionCode);
                        }
                        catch (Exception ex)
                        {
                            // A decode failure, such as the NotSupportedException for
                            // ApplicationDefined, is stored on the element and does not end the
                            // bank.
                            dataElement.ErrorString = ex.Message;
                        }
                    }
                    
                }
                catch (IndexOutOfRangeException)
                {
                    #region Ошибка: данные закончились до конца memory bank
                    // Reached when the stream runs out inside the precursor. A missing OID is
                    // reported as 0. The rest of the stream is consumed so that
                    // Decode_NonDirectory stops at EOF.
                    if (relativeOid == null)
                        relativeOid = new RelativeOid (standard, 0, "Unknown", SR.Unknown);
                    if (dataElement == null)
                        dataElement = new DataElement (relativeOid, null);
                    dataElement.ErrorString = string.Format (SR.Unexpected_end_of_memory_bank, relativeOid.Name, relativeOid.Oid, bits.ReadOffset);
                    bits.ReadToEnd ();
                    #endregion
                }
                return dataElement;
            }

            /// <summary>
            /// Only NonDirectory banks can be encoded; any other access method throws
            /// NotImplementedException before any bits are written.
            /// </summary>
            internal static byte[] Encode_Private (MemoryBank mb, bool alignToWords)
            {
                if (mb.dsfid.AccessMethod != global::MelleVia.ISO.DSFID.AccessMethod.NonDirectory)
                    throw new NotImplementedException (string.Format (SR.accessMethod_not_implemented, mb.dsfid.AccessMethod.ToString ()));

                BitStream bits = new BitStream ();

                // This writes the same 5 + 1 + 2 bit DSFID layout that Decode_Private reads, with
                // the lock bit written as false.
                uint dataCodingScheme = (byte)mb.dsfid.DataFormat;
                bool lockDSFID = false;
                uint accessMethod = (byte)mb.dsfid.AccessMethod;
                bits.Write (dataCodingScheme, 5);
                bits.Write (lockDSFID);
                bits.Write (accessMethod, 2);

                // After the DSFID byte, the elements follow with no terminator. Decoding stops at
                // the end of the stream instead.
                Encode_NonDirectory (bits, mb, alignToWords);

                return bits.ToBytesArray ();
            }

            internal static void Encode_NonDirectory (BitStream bits, MemoryBank mb, bool alignToWords)
            {
                // Elements whose IsValid is false are skipped without any error.
                foreach (DataElement de in mb.DataElements)
                    if (de.IsValid)
                        WriteDataElement (bits, global::MelleVia.ISO.DSFID.AccessMethod.NonDirectory, de, alignToWords);
            }

            static void WriteDataElement (BitStream bits, global::MelleVia.ISO.DSFID.AccessMethod accessMethod, DataElement dataElement, bool alignToWords)
            {
                // OIDs below 15 fit the 4-bit field. Larger ones are written through the escape
                // value 15 plus an 8-bit OID.
                ulong oid = (ulong)dataElement.RelativeOid.Oid;

                // Определить схему сжатия
                BinaryCoding.CompactionScheme scheme = CompactionScheme.ApplicationDefined;
                // An OID with an EncodeHandler keeps ApplicationDefined (code 0). The decoder then
                // relies on that OID's DecodeHandler, because ReadCompactedValue throws for code
                // 0.
                if (dataElement.RelativeOid.EncodeHandler == null)
                    scheme = DetermineCompactionScheme (dataElement.Value);
                ulong compactionCode = (ulong)scheme;

                // Признак блокировки
                bool aligned = false;

                // The value is encoded into a separate stream first, so its length is known before
                // the length byte is written.
                BitStream tempStream = new BitStream ();
                if (dataElement.RelativeOid.EncodeHandler != null)
                    dataElement.RelativeOid.EncodeHandler (tempStream, dataElement.Value);
                else
                    WriteCompactedValue (tempStream, dataElement.Value, scheme);
                // The offset byte is written only for a locked element whose value is not a
                // multiple of 32 bits long.
                if (dataElement.Lock && (tempStream.Length % 32) > 0)
                    aligned = true;

                // Записать OID
                if (oid < 15)
                    bits.Write (oid, 4);
                else
                    bits.Write (15, 4);

                // The field order here is the order ReadDataElement reads: compaction, lock flag,
                // optional offset byte, optional extended OID.
                bits.Write (compactionCode, 3);
                bits.Write (aligned);
                // The offset is the number of bytes past the last full 32-bit word, minus one.
                // Example: a 7-byte value is 56 bits, 56 % 32 = 24, and 24 / 8 - 1 = 2. A 5-byte
                // value gives 0.
                if (aligned)
                    bits.Write ((ulong)(tempStream.Length % 32) / 8 - 1, 8);
                // The extended OID needs the 4-bit escape 15 written above. ReadDataElement reads
                // this byte only after seeing that escape.
                if (oid >= 15)
                    bits.Write (oid, 8);

                // Записать длину и содержимое
                uint length = (uint)tempStream.Length / 8;
                // The length is counted in whole bytes. Every compacted writer pads to a byte
                // boundary or writes whole bytes, so the division leaves no remainder for them.
                bits.Write (length, 8);
                tempStream.CopyTo (bits);
                // The element's NativeBytes is overwritten with the freshly encoded value bytes.
                dataElement.NativeBytes = tempStream.ToBytesArray ();
            }

            /// <summary>
            /// Picks the narrowest scheme the whole value fits. The checks run in order: Integer,
            /// 4-bit numeric, 5-bit, 6-bit, 7-bit ASCII, 8-bit, and UTF-8 last.
            /// </summary>
            internal static CompactionScheme DetermineCompactionScheme (string value)
            {
                // Null or empty values get Unaltered8Bit, which writes no bits for them.
                if (string.IsNullOrEmpty (value))
                    return BinaryCoding.CompactionScheme.Unaltered8Bit;

                // Все символы - цифры?
                bool isNumeric = true;
                foreach (char c in value)
                {
                    if (!char.IsDigit (c))
                    {
                        isNumeric = false;
                        break;
                    }
                }


                // char.IsDigit also accepts non-ASCII Unicode decimal digits.
                if (isNumeric)
                {
                    // Integer is chosen for 2..19 digits with no leading zero. Any 19-digit number
                    // is below ulong.MaxValue, so ulong.Parse in WriteCompactedValue can hold it.
                    // Example: "123" gives Integer, while "0123" and "7" give NumericString. The
                    // single value "0" never reaches Integer, so WriteInteger is never asked to
                    // write zero bytes.
                    if ((value.Length > 1) && (value.Length <= 19) && (value[0] != '0'))
                        return BinaryCoding.CompactionScheme.Integer;
                    else
                        return BinaryCoding.CompactionScheme.NumericString;
                }

                // Уникальные диапазоны значений
                bool is4bitCode = true;
                // The flags are narrowed in a cascade. A wider check is made only after the
                // narrower flag has already failed on this or an earlier character, and the loop
                // ends once even 8 bits fail.
                bool is5bitCode = true;
                bool is6bitCode = true;
                bool is7bitCode = true;
                bool is8bitCode = true;
                foreach (char c in value)
                {
                    // Uses the BCD table, so letters are accepted too. Example: "CDE" is encoded
                    // as NumericString, since 'C', 'D' and 'E' are in FourBitNumericSet.
                    if (is4bitCode && Array.IndexOf (FourBitNumericSet, c) < 0)
                        is4bitCode = false;

                    // Accepts 'A'..'^'.
                    if (is5bitCode && ((c < fiveBitsMinChar) || (c >= fiveBitsMaxChar)))
                        is5bitCode = false;

                    // Accepts ' '..'^'. Example: "AB-1" fails the 5-bit check at '-' but passes
                    // here, so it becomes UppercaseAlphaNumeric.
                    if (!is5bitCode && is6bitCode && ((c < sixBitsMinChar) || (c >= sixBitsMaxChar)))
                        is6bitCode = false;

                    // Example: "Hello" fails the 6-bit range at 'e' (0x65) and stays 7-bit, so it
                    // becomes ASCII.
                    if (!is6bitCode && is7bitCode && ((c < asciiMinChar) || (c >= asciiMaxChar)))
                        is7bitCode = false;

                    // Characters above U+00FF, such as Cyrillic, clear every flag and lead to
                    // UTF8.
                    if (!is7bitCode && ((c < ansiMinChar) || (c > ansiMaxChar)))
                    {
                        is8bitCode = false;
                        break;
                    }
                }

                // Утверждение по порядку измерения
                if (is4bitCode)
                    return CompactionScheme.NumericString;

                if (is5bitCode)
                    return CompactionScheme.UppercaseAlphabetic;

                // Read6BitString drops one trailing space, because a 6-bit pad can decode as a
                // space. A value that ends in a space therefore goes to ASCII so that it survives
                // a round trip.
                if (is6bitCode)
                    if (value[value.Length - 1] == ' ')  // Пробелы в конец алфавита, значит ASCII
                        return CompactionScheme.ASCII;
                    else
                        return CompactionScheme.UppercaseAlphaNumeric;

                if (is7bitCode)
                    return CompactionScheme.ASCII;

                if (is8bitCode)
                    return CompactionScheme.Unaltered8Bit;

                return CompactionScheme.UTF8;
            }

            static string ReadCompactedValue (IBitStream bits, int length, int compactionCode)
            {
                // Every 3-bit code from 0 to 7 has a case here. Code 0 throws
                // NotSupportedException, which ReadDataElement stores as the element's error.
                switch ((CompactionScheme)compactionCode)
                {
                    case CompactionScheme.ApplicationDefined:
                        throw new NotSupportedException ();
                    // Integer reads up to 64 bits as one unsigned number and returns its decimal
                    // text.
                    case CompactionScheme.Integer:
                        return ReadInteger (bits, length).ToString ();
                    case CompactionScheme.NumericString:
                        return ReadNumericString (bits, length);
                    case CompactionScheme.UppercaseAlphabetic:
                        return Read5BitString (bits, length);
                    case CompactionScheme.UppercaseAlphaNumeric:
                        return Read6BitString (bits, length);
                    case CompactionScheme.ASCII:
                        return ReadASCIIString (bits, length);
                    case CompactionScheme.Unaltered8Bit:
                        return ReadANSIString (bits, length);
                    case CompactionScheme.UTF8:
                        return ReadUTF8String (bits, length);
                    default:
                        // Reached only by casting a value outside 0..7, which a 3-bit field cannot
                        // hold.
                        throw new ArgumentException ();
                }
            }

            /// <summary>
            /// Mirrors ReadCompactedValue. The scheme comes from DetermineCompactionScheme, so each
            /// writer's character checks should already pass.
            /// </summary>
            static void WriteCompactedValue (BitStream bits, string value, CompactionScheme compactionScheme)
            {
                switch (compactionScheme)
                {
                    case CompactionScheme.ApplicationDefined:
                        throw new NotSupportedException ();
                    case CompactionScheme.Integer:
                        // Parse succeeds for the 2..19 digit values that DetermineCompactionScheme
                        // sends here.
                        WriteInteger (bits, ulong.Parse (value));
                        break;
                    case CompactionScheme.NumericString:
                        WriteNumericString (bits, value);
                        break;
                    case CompactionScheme.UppercaseAlphabetic:
                        Write5BitString (bits, value);
                        break;
                    case CompactionScheme.UppercaseAlphaNumeric:
                        Write6BitString (bits, value);
                        break;
                    case CompactionScheme.ASCII:
                        WriteASCIIString (bits, value);
                        break;
                    case CompactionScheme.Unaltered8Bit:
                        WriteANSIString (bits, value);
                        break;
                    case CompactionScheme.UTF8:
                        WriteUTF8String (bits, value);
                        break;
                    default:
                        throw new ArgumentException ();
                }
            }

            /// <summary>
            /// The values match the 3-bit compaction code in the element precursor.
            /// </summary>
            internal enum CompactionScheme
            {
                ApplicationDefined = 0x00,
                Integer = 0x01,
                NumericString = 0x02,
                UppercaseAlphabetic = 0x03,
                UppercaseAlphaNumeric = 0x04,
                ASCII = 0x05,
                Unaltered8Bit = 0x06,
                UTF8 = 0x07,
            }

            /// <summary>
            /// Holds the two DSFID fields that the decoder and encoder use. The lock bit is not
            /// among them.
            /// </summary>
            public class DSFID
            {
                public global::MelleVia.ISO.DSFID.AccessMethod AccessMethod { get; set; }
                public global::MelleVia.ISO.DSFID.DataFormat DataFormat { get; set; }
            }

            /// <summary>
            /// The index in this table is the 4-bit code. Code 15 ('\0') is the padding nibble,
            /// which ReadNumericString skips and WriteNumericString appends for odd lengths.
            /// </summary>
            static readonly char[] FourBitNumericSet = { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9', '-', '+', 'C', 'D', 'E', '\0' };

            /// <summary>
            /// Reads a shift/latch ISIL code of length bits, starting in the uppercase set. nextSet
            /// remembers the set to return to after a single shifted character.
            /// </summary>
            public static string ReadISIL (IBitStream bits, int length)
            {
                StringBuilder value = new StringBuilder (length / 5 + 1);

                Lookup currentSet = UppercaseSet;
                Lookup nextSet = UppercaseSet;
                int i;
                // The next code's width depends on the current set, so the loop checks that a full
                // code of that width still fits.
                for (i = 0; i + currentSet.Width <= length; )
                {
                    // Every 5-bit value 0..31 and every 4-bit value 0..15 is in the tables, so
                    // this lookup finds each value it can read.
                    byte byte_value = (byte)bits.Read (currentSet.Width);
                    i += currentSet.Width;

                    // After a shift, the one shifted character has now been read, so the set goes
                    // back to the one saved in nextSet.
                    char c = currentSet[byte_value];

                    // Перейти в фиксированный набор, указанный переключателем
                    if (currentSet != nextSet)
                        currentSet = nextSet;

                    // A zero value always has a null meaning in all sets, regardless of character set
                    if (c == Null)
                    {
                    }

                    // Latch to uppercase
                    else if (c == LatchUpper)
                    {
                        currentSet = nextSet = UppercaseSet;
                    }

                    // Latch to lowercase
                    else if (c == LatchLower)
                    {
                        currentSet = nextSet = LowercaseSet;
                    }

                    // Latch to numeric
                    else if (c == LatchNumeric)
                    {
                        currentSet = nextSet = NumericSet;
                    }

                    // Shift to uppercase - следующий символ будет записан в фиксированный буфер верхнего регистра
                    else if (c == ShiftUpper)
                    {
                        // Example: in the uppercase set, 11111 (ShiftNumeric) saves uppercase in
                        // nextSet. The next 4 bits, 0101, give '5', and the set then returns to
                        // uppercase.
                        nextSet = currentSet;
                        currentSet = UppercaseSet;
                    }

                    // Shift to lowercase - следующий символ будет записан в фиксированный буфер нижнего регистра
                    else if (c == ShiftLower)
                    {
                        nextSet = currentSet;
                        currentSet = LowercaseSet;
                    }

                    // Shift to numeric - следующий символ будет записан в фиксированный буфер цифрового значения
                    else if (c == ShiftNumeric)
                    {
                        nextSet = currentSet;
                        currentSet = NumericSet;
                    }

                    // Добавить конечный результат к выводу
                    else
                    {
                        value.Append (c);
                    }
                }

                // Если диапазонов бит недостаточно (они <5), он считается отступом, чтобы получить целое значение байта
                if (i < length)
                    bits.Read (length - i);

                return value.ToString ();
            }

            /// <summary>
            /// Rejects characters in none of the three sets before any bits are written. The output
            /// starts in the uppercase set, as ReadISIL expects.
            /// </summary>
            public static void WriteISIL (IBitStream bits, string str)
            {
                // Сначала, проверить символы
                foreach (char c in str)
                    if (!UppercaseSet.Contains (c) && !LowercaseSet.Contains (c) && !NumericSet.Contains (c))
                        throw new ArgumentException (string.Format (SR.Illegal_char_for_encoding, c, "ISO 15511 (ISIL)", str), "str");

                // The padding below is measured from here, so it aligns the ISIL value itself
                // rather than the whole stream.
                int offset = bits.WriteOffset;

                Lookup currentSet = UppercaseSet;

                for (int i = 0; i < str.Length; i++)
                {
                    char c = str[i];

                    // Символ есть в текущем наборе, без переключений
                    if (currentSet.Contains (c))
                    {
                        bits.Write (currentSet[c], currentSet.Width);
                    }

                    // Некоторые нуждаются в переключателях
                    else
                    {
                        // Получить новый набор символов
                        Lookup newCharacterSet;
                        // Uppercase is tried first, then lowercase, then numeric. A character such
                        // as ':' that is in more than one set goes to the first set that holds it.
                        if (UppercaseSet.Contains (c))
                            newCharacterSet = UppercaseSet;
                        else if (LowercaseSet.Contains (c))
                            newCharacterSet = LowercaseSet;
                        else
                            newCharacterSet = NumericSet;

                        // Проверка и оценка длины переключателя - следующий символ в том же наборе?
                        bool doShift = false;
                        // When the next character is also in the new set, a latch is written and
                        // the set stays switched (doShift is true). Otherwise a one-character
                        // shift is written. Example: for "AB1", the '1' is last, so upper codes 1
                        // and 2 are followed by ShiftNumeric 31 and the numeric code 1.
                        int nextIndex = i + 1;
                        {
                            if (nextIndex < str.Length)
                                if (newCharacterSet.Contains (str[nextIndex]))
                                    doShift = true;
                        }

                        // Выбрать правильные теги смены или переключения
                        if (doShift)
                            bits.Write (currentSet[newCharacterSet.LatchTo], currentSet.Width); // Переключатель
                        else
                            bits.Write (currentSet[newCharacterSet.ShiftTo], currentSet.Width);  // Смена

                        // Добавить основной символ
                        bits.Write (newCharacterSet[c], newCharacterSet.Width);

                        // After a shift the current set is unchanged, matching ReadISIL's return
                        // to nextSet.
                        if (doShift)
                            currentSet = newCharacterSet;
                    }
                }

                // Дополнить до границы байта
                int paddingBits = (bits.WriteOffset - offset) % 8;
                // Example: "AB1" takes 5 + 5 + 5 + 4 = 19 bits, 19 % 8 = 3, so 5 bits from the
                // value 0xFF are added. ReadISIL consumes them as leftover bits.
                if (paddingBits > 0)
                    bits.Write (0xFF, 8 - paddingBits); // Padding
            }

            /// <summary>
            /// Reads length bits as one unsigned big number. Widths of up to 64 bits fit the
            /// result.
            /// </summary>
            public static ulong ReadInteger (IBitStream bits, int length)
            {
                return (ulong)bits.Read (length);
            }

            public static void WriteInteger (IBitStream bits, ulong value)
            {
                // Reversing puts the most significant byte first on a little-endian host, so the
                // loop below counts leading zero bytes.
                byte[] beytes = BitConverter.GetBytes (value);
                Array.Reverse (beytes);

                // Найти первый байт, не являющийся нулевым
                int offset;
                for (offset = 0; offset < beytes.Length; offset++)
                    if (beytes[offset] != 0)
                        break;

                // Example: 300 is 0x012C, which leaves 2 bytes, so the value is written in 16
                // bits. A value of 0 leaves 0 bytes and writes nothing.
                int bytesCount = beytes.Length - offset;
                bits.Write (value, bytesCount * 8);
            }

            /// <summary>
            /// Reads 4-bit codes through FourBitNumericSet. Code 15 is padding and is skipped.
            /// </summary>
            public static string ReadNumericString (IBitStream bits, int length)
            {
                StringBuilder builder = new StringBuilder (length / 4 + 1);
                for (int bitIndex = 0; bitIndex + 4 <= length; bitIndex += 4)
                {
                    byte ch = (byte)bits.Read (4);
                    if (ch < 15) builder.Append (FourBitNumericSet[ch]);
                }
                return builder.ToString ();
            }

            public static void WriteNumericString (IBitStream bits, string value)
            {
                foreach (char c in value)
                {
                    // A character not in the table throws ArgumentException. Example: "123" is
                    // written as 0001 0010 0011 1111, that is two bytes including the pad nibble.
                    int b = Array.IndexOf (FourBitNumericSet, c);
                    if (b >= 0)
                        bits.Write ((ulong)b, 4);
                    else
                        throw new ArgumentException (string.Format (SR.Illegal_char_for_encoding, c, "4-bit BCD", value), "value");
                }

                // Поддержка разгрузки до байтовых пограничных значений, нечетная длина
                if ((value.Length % 2) != 0)
                    bits.Write (15, 4);   // Дополнение до границы байта
            }

            // Читать 5-битную строку только для верхних символов
            public static string Read5BitString (IBitStream bits, int length)
            {
                // Each 5-bit code is ORed with 0x40 to give the character: 1 becomes 'A' (0x41)
                // and 26 becomes 'Z'.
                StringBuilder value = new StringBuilder (length / 5 + 1);
                int i;
                for (i = 0; i + 5 <= length; i += 5)
                {
                    byte byte_value = (byte)bits.Read (5);
                    // Code 0 is skipped, so the zero bits written as padding by Write5BitString do
                    // not appear in the text.
                    if (byte_value > 0) value.Append ((char)(byte_value | 0x40));
                }

                // Если диапазонов бит недостаточно (они <5), он считается отступом, чтобы получить целое значение байта
                if (i < length)
                    bits.Read (length - i);

                // Удалить завершающий символ '@'
                if (value[value.Length - 1] == '@') value.Remove (value.Length - 1, 1);

                return value.ToString ();
            }

            // Записать 5-битную строку только для верхних символов
            public static void Write5BitString (IBitStream bits, string str)
            {
                // Проверить и записать символы
                foreach (char c in str)
                {
                    if (c < fiveBitsMinChar || c >= fiveBitsMaxChar)
                        throw new ArgumentException (string.Format (SR.Illegal_char_for_encoding, c, "5-bit", str), "str");
                    // The low 5 bits of 'A'..'^' are 1..30. Example: 'C' (0x43) is written as 3.
                    ulong val = (ulong)(c & 0x1F);
                    bits.Write (val, 5);
                }

                // Дополнить до границы байта
                int paddingBits = (str.Length * 5) % 8;
                // Example: 2 characters take 10 bits, 10 % 8 = 2, so 6 zero bits follow. On
                // reading, a 5-bit zero code is skipped and 1 leftover bit is consumed.
                if (paddingBits > 0)
                    bits.Write (0, 8 - paddingBits); // Padding
            }

            /// <summary>
            /// The signatures of an OID's own value reader and writer. The decode handler must read
            /// exactly length bits, and the encode handler writes the value bits that
            /// WriteDataElement then measures.
            /// </summary>
            public delegate string CustomDecodeHandler (IBitStream bits, int length);
            public delegate void CustomEncodeHandler (IBitStream bits, string value);

            /// <summary>
            /// Code 0 becomes '@'. Codes 32..63 are their own character (' '..'?'), and 1..31 are
            /// ORed with 0x40 to give 'A'..'_'.
            /// </summary>
            public static string Read6BitString (IBitStream bits, int length)
            {
                StringBuilder value = new StringBuilder (length / 6 + 1);
                int i;
                for (i = 0; i + 6 <= length; i += 6)
                {
                    byte ch = (byte)bits.Read (6);

                    if (ch == 0)
                    {
                        value.Append ('@');
                        continue;
                    }

                    if ((ch & 0x20) != 0)
                        value.Append ((char)ch);
                    else
                        value.Append ((char)(ch | 0x40));
                }

                // Если диапазонов бит недостаточно (они <6), он считается отступом, чтобы получить целое значение байта
                if (i < length)
                    bits.Read (length - i);

                // Строки могут быть заполнены пробелами, удалить последний пробел
                if (value[value.Length - 1] == ' ') value.Remove (value.Length - 1, 1);

                return value.ToString ();
            }

            // Записать 6-битную строку
            public static void Write6BitString (IBitStream bits, string str)
            {
                // Проверить и записать символы
                foreach (char c in str)
                {
                    if (c < sixBitsMinChar || c >= sixBitsMaxChar)
                        throw new ArgumentException (string.Format (SR.Illegal_char_for_encoding, c, "6-bit", str), "str");
                    // The low 6 bits of ' '..'^'. Example: ' ' (0x20) is written as 32 and 'A'
                    // (0x41) as 1.
                    ulong val = (ulong)(c & 0x3F);
                    bits.Write (val, 6);
                }

                // Дополнить до границы байта
                int paddingBits = (str.Length * 6) % 8;
                // The pad is a 1 bit followed by zeros. Example: 3 characters take 18 bits, so 1 +
                // 5 bits follow and fill 24. The reader then decodes the pad 100000 as a space and
                // drops it as the trailing space.
                if (paddingBits > 0)
                {
                    bits.Write (true); // Endmark
                    if (paddingBits < 7)
                        bits.Write (0, 7 - paddingBits); // Padding
                }
            }

            /// <summary>
            /// Reads 7-bit characters. Code 0 and code 0x7F are skipped, which removes the all-ones
            /// padding from WriteASCIIString.
            /// </summary>
            public static string ReadASCIIString (IBitStream bits, int length)
            {
                StringBuilder value = new StringBuilder (length / 7 + 1);
                int i;
                for (i = 0; i + 7 <= length; i += 7)
                {
                    byte ch = (byte)bits.Read (7);
                    if (ch != 0 && ch <= 0x7E)
                        value.Append ((char)ch);
                }

                // Если диапазонов бит недостаточно (они <7), он считается отступом, чтобы получить целое значение байта
                if (i < length)
                    bits.Read (length - i);

                // Строки могут быть заполнены знаком '~', удалить завершающие экземпляры завершающего знака
                if (value[value.Length - 1] == '~') value.Remove (value.Length - 1, 1);
                return value.ToString ();
            }

            // Записать ASCII
            public static void WriteASCIIString (IBitStream bits, string str)
            {
                // Проверить и записать символы
                foreach (char c in str)
                {
                    if (c < asciiMinChar || c >= asciiMaxChar)
                        throw new ArgumentException (string.Format (SR.Illegal_char_for_encoding, c, "ASCII", str), "str");
                    // Only '\0'..'}' pass the check above, so masking with 0x7F keeps the
                    // character unchanged.
                    ulong val = (ulong)(c & 0x7F);
                    bits.Write (val, 7);
                }

                // Дополнить до границы байта
                int paddingBits = (str.Length * 7) % 8;
                // Example: 7 characters take 49 bits, 49 % 8 = 1, so 7 one bits follow. On reading
                // they form the code 0x7F, which is skipped.
                if (paddingBits > 0)
                    bits.Write (127, 8 - paddingBits); // Padding 0x7F
            }

            /// <summary>
            /// Each byte becomes the char with the same code, U+0000..U+00FF. The length from
            /// ReadDataElement is a multiple of 8.
            /// </summary>
            public static string ReadANSIString (IBitStream bits, int length)
            {
                StringBuilder value = new StringBuilder (length / 8 + 1);
                for (int bitIndex = 0; bitIndex < length; bitIndex += 8)
                {
                    byte ch = (byte)bits.Read (8);
                    value.Append ((char)ch);
                }
                return value.ToString ();

            }

            // Записать строку ANSII
            public static void WriteANSIString (IBitStream bits, string str)
            {
                // Проверить и записать символы
                foreach (char c in str)
                {
                    // Characters above U+00FF throw ArgumentException. The rest are written one
                    // byte each, so the output is whole bytes and needs no padding.
                    if (c < ansiMinChar || c > ansiMaxChar)
                        throw new ArgumentException (string.Format (SR.Illegal_char_for_encoding, c, "ANSI", str), "str");
                    ulong val = (ulong)(c & 0xFF);
                    bits.Write (val, 8);
                }
            }

            // Читать строку UTF8
            public static string ReadUTF8String (IBitStream bits, int length)
            {
                // ReadDataElement passes whole bytes, so no bits are left over.
                int bytesCount = length / 8;
                byte[] bytes = new byte[bytesCount];

                // Сначала, прочитать значение потока
                for (int i = 0; i < bytesCount; i++)
                {
                    byte ch = (byte)bits.Read (8);
                    bytes[i] = ch;
                }

                // A byte sequence that is not valid UTF-8 is decoded by Encoding.UTF8 with
                // replacement characters, not an exception.
                return Encoding.UTF8.GetString (bytes, 0, bytes.Length);
            }

            // Записать строку UTF8
            public static void WriteUTF8String (IBitStream bits, string str)
            {
                // Сначала, взять байты
                byte[] bytes = Encoding.UTF8.GetBytes (str);

                // Записать значение потока
                foreach (byte b in bytes)
                    bits.Write (b, 8);
            }
            #endregion
        }

    }
}

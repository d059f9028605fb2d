/*
 * Gives scripts one shared printing entry point that remembers the last printed picture, and turns
 * text into single bytes and back for code pages 866 and 1251, using hand-written tables when the
 * platform cannot supply them. It also reads network adapter fields out of a raw byte buffer at
 * fixed offsets. PrintingAccessObject holds its state in one static instance, and only
 * SetLastPrintedImage changes it. TextEncoding.GetEncoding returns Enc866 or Enc1251 only after
 * Encoding.GetEncoding throws. IpAdapterInfo works on the buffer passed to its constructor.
 * IpAddressList copies part of that buffer into unmanaged memory and follows next pointers from
 * there.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using Android.Runtime;
using Alnotor.Printing;
using Alnotor.Warehouse;
using StringCollection = Alnotor.Warehouse.StringCollection;

namespace Alnotor
{

    /// <summary>
    /// Wrapper for printing operations.
    /// </summary>
    [Intellisense(true, ContextInfo = ContextInfo.Global)]
    public class PrintingAccessObject
    {
        /// <summary>
        /// The single instance, created once by the static constructor. Both
        /// GetPrintingAccessObject and SetLastPrintedImage go through this field, so the last
        /// printed picture is shared by every caller.
        /// </summary>
        private static readonly PrintingAccessObject printingAccessObject;
        /// <summary>
        /// Holds the picture most recently handed to SetLastPrintedImage. The object owns this
        /// picture: it is disposed when a different picture replaces it.
        /// </summary>
        public Picture lastPrintedImage;

        static PrintingAccessObject()
        {
            // Runs before any static member is first used, so GetPrintingAccessObject and
            // SetLastPrintedImage never see a null instance.
            printingAccessObject = new PrintingAccessObject();
        }


        /// <summary>
        /// Get printing access object.
        /// </summary>
        /// <returns>Printing access object.</returns>
        [Intellisense(false)]
        public static PrintingAccessObject GetPrintingAccessObject()
        {
            return printingAccessObject;
        }

        /// <summary>
        /// Private, so the static field is the only instance that exists.
        /// </summary>
        private PrintingAccessObject()
        {
        }

        /// <summary>
        /// Get access to image printer.
        /// </summary>
        public ImagePrinter ToImage
        {
            get
            {
                // Each read returns whatever ImagePrinter.GetPrinter gives back at that moment.
                // Nothing is cached here.
                return ImagePrinter.GetPrinter();
            }
        }

        /// <summary>
        /// Get access to builtin printer.
        /// </summary>
        public PrinterBase Builtin
        {
            get
            {
                return null;
            }
        }

        public Picture LastPrintedImage
        {
            get
            {
                return this.lastPrintedImage;
            }
        }

        /// <summary>
        /// Stores the new picture and disposes the old one. For example, storing picture A and then
        /// B disposes A. Storing A twice in a row keeps A alive, because of the ReferenceEquals
        /// test. Passing null stores null and still disposes the previous picture.
        /// </summary>
        internal static void SetLastPrintedImage(Picture value)
        {
            if (printingAccessObject.lastPrintedImage != null && !ReferenceEquals(printingAccessObject.lastPrintedImage, value))
            {
                // dispose the previous one if it is not in using
                printingAccessObject.lastPrintedImage.Dispose();
            }
            // This assignment comes after the Dispose call, so the field never points at a picture
            // that was disposed through this method.
            printingAccessObject.lastPrintedImage = value;
        }


    }

    /// <summary>
    /// Class for encoding conversions. 
    /// </summary>
    public static class TextEncoding
    {
        /// <summary>
        /// Tries the platform's encoding first. If that call throws, code page 866 falls back to
        /// Enc866 and 1251 falls back to Enc1251. Any other code page throws again.
        /// </summary>
        public static Encoding GetEncoding(int nCodePage)
        {
            try
            {
                return Encoding.GetEncoding(nCodePage);
            }
            catch
            {
                // The bare catch handles any exception from the platform lookup, not only an
                // unsupported code page.
                switch (nCodePage)
                {
                    case 866:
                        return new Enc866();
                    case 1251:
                        return new Enc1251();
                    default:
                        // A bare throw rethrows the original exception with its stack trace, so
                        // callers see the platform's own error for unsupported code pages.
                        throw;
                }
            }

        }
    }

    /// <summary>
    /// A single-byte encoding: each char becomes exactly one byte and each byte exactly one char.
    /// That is why every count method below simply returns the input length or count, and ignores
    /// the index. GetByte and GetChar hold the whole mapping. The other overrides only loop over
    /// the input and call them.
    /// </summary>
    public class Enc866 : System.Text.Encoding
    {
        public override int GetMaxCharCount(int byteCount)
        {
            return byteCount;
        }

        public override int GetMaxByteCount(int charCount)
        {
            return charCount;
        }

        public override int GetByteCount(string s)
        {
            return s.Length;
        }

        public override int GetByteCount(char[] chars)
        {
            return chars.Length;
        }

        public override int GetByteCount(char[] chars, int index, int count)
        {
            return count;
        }

        public override int GetCharCount(byte[] bytes)
        {
            return bytes.Length;
        }

        public override int GetCharCount(byte[] bytes, int index, int count)
        {
            return count;
        }

        /// <summary>
        /// Writes charCount bytes starting at bytes[byteIndex] and returns charCount. The caller
        /// must supply a target array with at least that much room past byteIndex.
        /// </summary>
        public override int GetBytes(char[] chars, int charIndex, int charCount, byte[] bytes, int byteIndex)
        {
            int byteStart = byteIndex;
            for (int charStart = charIndex; charStart < charIndex + charCount; charStart++)
            {
                bytes[byteStart] = GetByte(chars[charStart]);
                byteStart++;
            }
            return charCount;
        }

        /// <summary>
        /// Returns a new array of exactly count bytes. The loop reads chars from index onward and
        /// writes them from position 0.
        /// </summary>
        public override byte[] GetBytes(char[] chars, int index, int count)
        {
            var result = new byte[count];
            var k = 0;
            for (int i = index; i < index + count; i++)
            {
                result[k] = GetByte(chars[i]);
                k++;
            }
            return result;
        }

        public override char[] GetChars(byte[] bytes)
        {
            char[] result = new char[bytes.Length];
            for (int i = 0; i < bytes.Length; i++)
            {
                result[i] = GetChar(bytes[i]);
            }
            return result;
        }

        public override char[] GetChars(byte[] bytes, int index, int count)
        {
            char[] result = new char[count];
            var k = 0;
            for (int i = index; i < index + count; i++)
            {
                result[k] = GetChar(bytes[i]);
                k++;
            }
            return result;
        }

        /// <summary>
        /// Decodes byteCount bytes into chars starting at charIndex, using a separate running write
        /// position, and returns byteCount.
        /// </summary>
        public override int GetChars(byte[] bytes, int byteIndex, int byteCount, char[] chars, int charIndex)
        {
            int makeThirdParametersHappy = charIndex;
            for (int byteStart = byteIndex; byteStart < byteIndex + byteCount; byteStart++)
            {
                chars[makeThirdParametersHappy] = GetChar(bytes[byteStart]);
                makeThirdParametersHappy++;
            }
            return byteCount;
        }

        public override byte[] GetBytes(string s)
        {
            var result = new byte[s.Length];

            for (int i = 0; i < s.Length; i++)
            {
                result[i] = GetByte(s[i]);
            }
            return result;
        }


        /// <summary>
        /// Values 0 to 127 pass through unchanged. The first range moves 1040..1087 down by 912 to
        /// bytes 128..175, so 1040 becomes 128. The second range moves 1088..1103 down by 864 to
        /// bytes 224..239, so 1088 becomes 224. Sixteen single values then map one by one onto
        /// bytes 240..255. Any other char is cast straight to a byte.
        /// </summary>
        private byte GetByte(char c)
        {
            if (c >= 0 && c <= 127)
                return (byte)c;
            if (c >= 1040 && c <= 1087)//1040 is 'А', 1087 is 'п'
                return (byte)(c - 912);//offset
            if (c >= 1088 && c <= 1103)//1088 is 'р', 1103 is 'я'
                return (byte)(c - 864);//offset
            if (c == 1025)
                return 240;
            if (c == 1105)
                return 241;
            if (c == 1028)
                return 242;
            if (c == 1108)
                return 243;
            if (c == 1031)
                return 244;
            if (c == 1111)
                return 245;
            if (c == 1038)
                return 246;
            if (c == 1118)
                return 247;
            if (c == 176)
                return 248;
            if (c == 8729)
                return 249;
            if (c == 183)
                return 250;
            if (c == 8730)
                return 251;
            if (c == 8470)
                return 252;
            if (c == 164)
                return 253;
            if (c == 9632)
                return 254;
            if (c == 160)
                return 255;
            // Only chars not covered by any branch above reach this line.
            return (byte)c;
        }


        /// <summary>
        /// The exact reverse of GetByte for every value it maps. Bytes 128..175 get 912 added, so
        /// 128 becomes 1040. Bytes 224..239 get 864 added, so 239 becomes 1103. Bytes 240..255 come
        /// from the listed pairs. Bytes that match no branch come back as the char with the same
        /// number.
        /// </summary>
        private char GetChar(byte b)
        {
            if (b >= 0 && b <= 127)
                return (char)b;
            if (b >= 128 && b <= 175)
                return (char)(b + 912);//1040 is 'А'
            if (b >= 224 && b <= 239)
                return (char)(b + 864);// 1088 is 'р'
            if (b == 240)
                return (char)1025;//'Ё'
            if (b == 241)
                return (char)1105;//'ё'
            if (b == 242)
                return (char)1028;//'Є'
            if (b == 243)
                return (char)1108;//'є'
            if (b == 244)
                return (char)1031;//'Ї'
            if (b == 245)
                return (char)1111;//'ї'
            if (b == 246)
                return (char)1038;//'Ў'
            if (b == 247)
                return (char)1118;//'ў'
            if (b == 248)
                return (char)176;//'°'
            if (b == 249)
                return (char)8729;//'∙'
            if (b == 250)
                return (char)183;//'·'
            if (b == 251)
                return (char)8730;//'√'
            if (b == 252)
                return (char)8470;//'№'
            if (b == 253)
                return (char)164;//'¤'
            if (b == 254)
                return (char)9632;//'■'
            if (b == 255)
                return (char)160;//' '
            return (char)b;

        }
    }
    /// <summary>
    /// The same single-byte scheme as Enc866, but with the other table. The count and buffer
    /// methods follow the same rules: one byte per char, the returned counts equal the input
    /// counts, and the index arguments are not used in the count methods.
    /// </summary>
    public class Enc1251 : System.Text.Encoding
    {
        public override int GetMaxCharCount(int byteCount)
        {
            return byteCount;
        }

        public override int GetMaxByteCount(int charCount)
        {
            return charCount;
        }

        public override int GetByteCount(string s)
        {
            return s.Length;
        }

        public override int GetByteCount(char[] chars)
        {
            return chars.Length;
        }

        public override int GetByteCount(char[] chars, int index, int count)
        {
            return count;
        }

        public override int GetCharCount(byte[] bytes)
        {
            return bytes.Length;
        }

        public override int GetCharCount(byte[] bytes, int index, int count)
        {
            return count;
        }

        /// <summary>
        /// Writes charCount bytes from byteIndex onward and returns charCount. The target array
        /// must have room for all of them.
        /// </summary>
        public override int GetBytes(char[] chars, int charIndex, int charCount, byte[] bytes, int byteIndex)
        {
            int byteStart = byteIndex;
            for (int charStart = charIndex; charStart < charIndex + charCount; charStart++)
            {
                bytes[byteStart] = GetByte(chars[charStart]);
                byteStart++;
            }
            return charCount;
        }

        /// <summary>
        /// Allocates exactly count bytes and fills them from position 0, reading chars from index
        /// onward.
        /// </summary>
        public override byte[] GetBytes(char[] chars, int index, int count)
        {
            var result = new byte[count];
            var k = 0;
            for (int i = index; i < index + count; i++)
            {
                result[k] = GetByte(chars[i]);
                k++;
            }
            return result;
        }

        public override char[] GetChars(byte[] bytes)
        {
            char[] result = new char[bytes.Length];
            for (int i = 0; i < bytes.Length; i++)
            {
                result[i] = GetChar(bytes[i]);
            }
            return result;
        }

        public override char[] GetChars(byte[] bytes, int index, int count)
        {
            char[] result = new char[count];
            var k = 0;
            for (int i = index; i < index + count; i++)
            {
                result[k] = GetChar(bytes[i]);
                k++;
            }
            return result;
        }

        /// <summary>
        /// Decodes byteCount bytes into chars starting at charIndex and returns byteCount.
        /// </summary>
        public override int GetChars(byte[] bytes, int byteIndex, int byteCount, char[] chars, int charIndex)
        {
            int makeThirdParametersHappy = charIndex;
            for (int byteStart = byteIndex; byteStart < byteIndex + byteCount; byteStart++)
            {
                chars[makeThirdParametersHappy] = GetChar(bytes[byteStart]);
                makeThirdParametersHappy++;
            }
            return byteCount;
        }

        public override byte[] GetBytes(string s)
        {
            var result = new byte[s.Length];

            for (int i = 0; i < s.Length; i++)
            {
                result[i] = GetByte(s[i]);
            }
            return result;
        }


        /// <summary>
        /// Values 0 to 127 pass through unchanged. The range 1040..1103 moves down by 848 onto
        /// bytes 192..255, so 1040 becomes 192 and 1103 becomes 255. Bytes 128..191 each come from
        /// one listed char, and several of those chars already equal their byte, such as 160 and
        /// 164. Any unlisted char is cast straight to a byte.
        /// </summary>
        private byte GetByte(char c)
        {
            if (c >= 0 && c <= 127)
                return (byte)c;
            if (c >= 1040 && c <= 1103)
                return (byte)(c - 848);
            if (c == 1026)
                return (byte)128;
            if (c == 1027)
                return (byte)129;
            if (c == 8218)
                return (byte)130;
            if (c == 1107)
                return (byte)131;
            if (c == 8222)
                return (byte)132;
            if (c == 8230)
                return (byte)133;
            if (c == 8224)
                return (byte)134;
            if (c == 8225)
                return (byte)135;
            if (c == 8364)
                return (byte)136;
            if (c == 8240)
                return (byte)137;
            if (c == 1033)
                return (byte)138;
            if (c == 8249)
                return (byte)139;
            if (c == 1034)
                return (byte)140;
            if (c == 1036)
                return (byte)141;
            if (c == 1035)
                return (byte)142;
            if (c == 1039)
                return (byte)143;
            if (c == 1106)
                return (byte)144;
            if (c == 8216)
                return (byte)145;
            if (c == 8217)
                return (byte)146;
            if (c == 8220)
                return (byte)147;
            if (c == 8221)
                return (byte)148;
            if (c == 8226)
                return (byte)149;
            if (c == 8211)
                return (byte)150;
            if (c == 8212)
                return (byte)151;
            if (c == 65534)
                return (byte)152;
            if (c == 8482)
                return (byte)153;
            if (c == 1113)
                return (byte)154;
            if (c == 8250)
                return (byte)155;
            if (c == 1114)
                return (byte)156;
            if (c == 1116)
                return (byte)157;
            if (c == 1115)
                return (byte)158;
            if (c == 1119)
                return (byte)159;
            if (c == 160)
                return (byte)160;
            if (c == 1038)
                return (byte)161;
            if (c == 1118)
                return (byte)162;
            if (c == 1032)
                return (byte)163;
            if (c == 164)
                return (byte)164;
            if (c == 1168)
                return (byte)165;
            if (c == 166)
                return (byte)166;
            if (c == 167)
                return (byte)167;
            if (c == 1025)
                return (byte)168;
            if (c == 169)
                return (byte)169;
            if (c == 1028)
                return (byte)170;
            if (c == 171)
                return (byte)171;
            if (c == 172)
                return (byte)172;
            if (c == 173)
                return (byte)173;
            if (c == 174)
                return (byte)174;
            if (c == 1031)
                return (byte)175;
            if (c == 176)
                return (byte)176;
            if (c == 177)
                return (byte)177;
            if (c == 1030)
                return (byte)178;
            if (c == 1110)
                return (byte)179;
            if (c == 1169)
                return (byte)180;
            if (c == 181)
                return (byte)181;
            if (c == 182)
                return (byte)182;
            if (c == 183)
                return (byte)183;
            if (c == 1105)
                return (byte)184;
            if (c == 8470)
                return (byte)185;
            if (c == 1108)
                return (byte)186;
            if (c == 187)
                return (byte)187;
            if (c == 1112)
                return (byte)188;
            if (c == 1029)
                return (byte)189;
            if (c == 1109)
                return (byte)190;
            if (c == 1111)
                return (byte)191;
            return (byte)c;
        }


        /// <summary>
        /// The inverse of GetByte. The 192..255 range is checked first and adds 848, so 192 becomes
        /// 1040. Each of the bytes 128..191 then has its own branch, returning the char that
        /// GetByte maps to that byte.
        /// </summary>
        private char GetChar(byte b)
        {
            if (b >= 0 && b <= 127)
                return (char)b;
            if (b >= 192 && b <= 255)
                return (char)(b + 848);
            if (b == 128)
                return (char)1026;
            if (b == 129)
                return (char)1027;
            if (b == 130)
                return (char)8218;
            if (b == 131)
                return (char)1107;
            if (b == 132)
                return (char)8222;
            if (b == 133)
                return (char)8230;
            if (b == 134)
                return (char)8224;
            if (b == 135)
                return (char)8225;
            if (b == 136)
                return (char)8364;
            if (b == 137)
                return (char)8240;
            if (b == 138)
                return (char)1033;
            if (b == 139)
                return (char)8249;
            if (b == 140)
                return (char)1034;
            if (b == 141)
                return (char)1036;
            if (b == 142)
                return (char)1035;
            if (b == 143)
                return (char)1039;
            if (b == 144)
                return (char)1106;
            if (b == 145)
                return (char)8216;
            if (b == 146)
                return (char)8217;
            if (b == 147)
                return (char)8220;
            if (b == 148)
                return (char)8221;
            if (b == 149)
                return (char)8226;
            if (b == 150)
                return (char)8211;
            if (b == 151)
                return (char)8212;
            if (b == 152)
                return (char)65534;
            if (b == 153)
                return (char)8482;
            if (b == 154)
                return (char)1113;
            if (b == 155)
                return (char)8250;
            if (b == 156)
                return (char)1114;
            if (b == 157)
                return (char)1116;
            if (b == 158)
                return (char)1115;
            if (b == 159)
                return (char)1119;
            if (b == 160)
                return (char)160;
            if (b == 161)
                return (char)1038;
            if (b == 162)
                return (char)1118;
            if (b == 163)
                return (char)1032;
            if (b == 164)
                return (char)164;
            if (b == 165)
                return (char)1168;
            if (b == 166)
                return (char)166;
            if (b == 167)
                return (char)167;
            if (b == 168)
                return (char)1025;
            if (b == 169)
                return (char)169;
            if (b == 170)
                return (char)1028;
            if (b == 171)
                return (char)171;
            if (b == 172)
                return (char)172;
            if (b == 173)
                return (char)173;
            if (b == 174)
                return (char)174;
            if (b == 175)
                return (char)1031;
            if (b == 176)
                return (char)176;
            if (b == 177)
                return (char)177;
            if (b == 178)
                return (char)1030;
            if (b == 179)
                return (char)1110;
            if (b == 180)
                return (char)1169;
            if (b == 181)
                return (char)181;
            if (b == 182)
                return (char)182;
            if (b == 183)
                return (char)183;
            if (b == 184)
                return (char)1105;
            if (b == 185)
                return (char)8470;
            if (b == 186)
                return (char)1108;
            if (b == 187)
                return (char)187;
            if (b == 188)
                return (char)1112;
            if (b == 189)
                return (char)1029;
            if (b == 190)
                return (char)1109;
            if (b == 191)
                return (char)1111;
            return (char)b;
        }
    }

    /// <summary>
    /// Gives typed read access to one adapter record held in a byte array. Every property reads at
    /// a fixed offset, with 8 bytes in front of the name field. The constructor keeps the array
    /// itself, not a copy, so later changes to that array show up in the properties.
    /// </summary>
    public class IpAdapterInfo
    {
        private byte[] _bBuffer;

        /// <summary>
        /// Adapter type codes returned by the Type property. A value read from the buffer that
        /// matches no member is still cast to this enum unchanged.
        /// </summary>
        public enum MIB_IF_TYPE
        {
            OTHER = 1,
            ETHERNET = 6,
            TOKENRING = 9,
            PPP = 23,
            LOOPBACK = 24,
            SLIP = 28,
            IEEE80211 = 71, // /* any variant of IEEE 802.11 */
            // the name the Proton drivers (080, 127) give it
            MIB_IF_TYPE_ETHERNET = ETHERNET,
        } 

        /// <summary>
        /// Used by GetRealIPAdressListString to drop addresses whose dotted form is all zeros.
        /// </summary>
        private const string EMPTY_IP_ADDRESS_STRING = "0.0.0.0";

        public IpAdapterInfo(byte[] bBuffer)
        {
            _bBuffer = bBuffer;
        } 

        public string AdapterName
        {
            get
            {
                // The name field starts at offset 8 and spans 260 bytes. Description begins right
                // after it.
                return Alnotor.Common.Helper.GetString(_bBuffer, 8, 260);
            }
        }

        public string Description
        {
            get
            {
                // Offset 268 (260 + 8), 132 bytes long.
                return Alnotor.Common.Helper.GetString(_bBuffer, 260 + 8, 132);
            }
        }

        public uint AddressLength
        {
            get
            {
                // Offset 400 (260 + 132 + 8). This tells how many of the 8 Address bytes are in
                // use.
                return BitConverter.ToUInt32(_bBuffer, 260 + 132 + 8);
            }
        }

        public byte[] Address
        {
            get
            {
                byte[] r = new byte[8];
                // Always copies 8 bytes from offset 404, however many of them AddressLength says
                // are valid.
                Array.Copy(_bBuffer, 260 + 136 + 8, r, 0, r.Length);
                return r;
            }
        }

        /// <summary>
        /// Prints the first AddressLength bytes of Address as two-digit uppercase hex, joined by
        /// colons, starting from the last byte. For example, with length 3 and bytes 0A 1B 2C the
        /// result is "2C:1B:0A". A length of zero gives an empty string.
        /// </summary>
        public string AddressString
        {
            get
            {
                StringBuilder sRet = new StringBuilder();
                byte[] bAddr = Address;
                int length = (int)AddressLength;
                for (int i = length - 1; i >= 0; i--)
                {
                    // The colon goes before every byte except the first one written, which is the
                    // byte at index length - 1.
                    if (i < length - 1)
                        sRet.Append(":");
                    sRet.Append(bAddr[i].ToString("X2"));
                }
                return sRet.ToString();
            }
        }

        public uint Index
        {
            get
            {
                // Offset 412. The fields Type, DhcpEnabled and CurrentIpAddress follow every 4
                // bytes after this one.
                return BitConverter.ToUInt32(_bBuffer, 260 + 144 + 8);
            }
        }

        public IpAdapterInfo.MIB_IF_TYPE Type
        {
            get
            {

                return (IpAdapterInfo.MIB_IF_TYPE)BitConverter.ToUInt32(_bBuffer, 260 + 148 + 8);
            }
        }

        public uint DhcpEnabled
        {
            get
            {
                return BitConverter.ToUInt32(_bBuffer, 260 + 152 + 8);
            }
        }

        public IntPtr CurrentIpAddress
        {
            get
            {
                // The 4 bytes at offset 424 are widened into a pointer value. It is only returned
                // and is not followed anywhere in the shown code.
                return new IntPtr(BitConverter.ToUInt32(_bBuffer, 260 + 156 + 8));
            }
        }


        /// <summary>
        /// Builds a new array on every read. It copies the 40-byte list head at offset 428 into
        /// unmanaged memory, then walks the chain through each node's Next pointer until it reads
        /// zero. Every node's dotted text is parsed into an IPAddress.
        /// </summary>
        public System.Net.IPAddress[] IpAddressList
        {
            get
            {
                System.Collections.Generic.List<System.Net.IPAddress> addressList = new System.Collections.Generic.List<System.Net.IPAddress>();

                // Marshal.Copy needs an unmanaged pointer here, because IPAddrString reads through
                // an IntPtr. pAllocated keeps the start address so that FreeHGlobal frees this
                // block, even though pIpAddrString later moves on to other nodes.
                IntPtr pIpAddrString = Marshal.AllocHGlobal(40);
                IntPtr pAllocated = pIpAddrString;
                Marshal.Copy(_bBuffer, 260 + 160 + 8, pIpAddrString, 40);
                try
                {
                    // The loop is do-while, so the head entry is always parsed, even when its Next
                    // is zero.
                    do
                    {
                        IPAddrString ipAddrString = new IPAddrString(pIpAddrString);
                        long ipAddressLong = ipAddrString.IpAddressLong;
                        addressList.Add(new System.Net.IPAddress(ipAddressLong));
                        // Nodes after the head are read where Next points. They are never
                        // allocated or freed here.
                        pIpAddrString = ipAddrString.Next;
                    } while (pIpAddrString != IntPtr.Zero);
                }
                catch { }
                finally
                {
                    // Frees only the 40-byte copy of the head. Any exception while walking the
                    // chain is swallowed by the empty catch, and the addresses gathered before it
                    // are still returned.
                    Marshal.FreeHGlobal(pAllocated);
                }
                 
                return addressList.ToArray();
            }
        }

        /// <summary>
        /// Reads one list node through a pointer. Next is at offset 0, the 16-byte address text at
        /// offset 4, and the 16-byte mask text at offset 20.
        /// </summary>
        private class IPAddrString
        {
            private IntPtr _p;

            public IPAddrString(IntPtr p)
            {
                _p = p;
            }

            public IntPtr Next
            {
                get
                {
                    return new IntPtr(Marshal.ReadInt32(_p));
                }
            }

            public long IpAddressLong
            {
                get
                {
                    // parse IpAddress string to long, because there is no implicit conversion from string to long
                     
                    string ipAddress = IpAddress;
                    int startIndex = 0;
                    int stopIndex = 0;

                    stopIndex = ipAddress.IndexOf('.', startIndex);
                    byte r1 = byte.Parse(ipAddress.Substring(startIndex, stopIndex - startIndex));
                    startIndex = stopIndex + 1;

                    stopIndex = ipAddress.IndexOf('.', startIndex);
                    byte r2 = byte.Parse(ipAddress.Substring(startIndex, stopIndex - startIndex));
                    startIndex = stopIndex + 1;

                    stopIndex = ipAddress.IndexOf('.', startIndex);
                    byte r3 = byte.Parse(ipAddress.Substring(startIndex, stopIndex - startIndex));
                    startIndex = stopIndex + 1;

                    // The fourth part runs to the end of the string, so its length depends on how
                    // Helper.GetString ends the 16-byte text.
                    byte r4 = byte.Parse(ipAddress.Substring(startIndex));
                     
                    
                    return (   ((long) r4 << 8 | (long) r3) << 8 | (long) r2  ) << 8 | (long) r1;
                }
            }

            public string IpAddress
            {
                get
                {
                    byte[] bTemp = new byte[16];
                    // The node pointer is read as 32 bits and 4 is added to reach the text field.
                    Marshal.Copy(new IntPtr(_p.ToInt32() + 4), bTemp, 0, bTemp.Length);
                    return Alnotor.Common.Helper.GetString(bTemp);
                }
            }


            public string Mask
            {
                get
                {
                    byte[] bTemp = new byte[16];
                    // The mask text starts 20 bytes into the node, just after the 16-byte address
                    // text.
                    Marshal.Copy(new IntPtr(_p.ToInt32() + 20), bTemp, 0, bTemp.Length);
                    return Alnotor.Common.Helper.GetString(bTemp);
                }
            }
        }

        public override string ToString()
        {
            return AdapterName;
        }
        /// <summary>
        /// Windows Mobile-based devices contain a WWAN driver for a primary IP address. The default name of any WWAN driver is “RAS Adapter”.
        /// Please read 
        /// http://msdn.microsoft.com/en-us/library/aa452953.aspx
        /// and http://msdn.microsoft.com/en-us/library/ms834751.aspx
        /// </summary>
        public bool IsWWAN
        {
            get
            {
                // The match is ordinal and ignores case, and "WWAN" can appear anywhere in
                // AdapterName.
                return (AdapterName.IndexOf("WWAN", StringComparison.OrdinalIgnoreCase) >= 0);
            }
        }

        public string GetRealIPAdressListString()
        {
            StringBuilder adressSb = new StringBuilder();
            // IpAddressList is a property that re-marshals and re-parses the buffer, and it is
            // read here once per loop test and once per body.
            for (int i = 0; i < IpAddressList.Length; i++)
            {
                System.Net.IPAddress address = IpAddressList[i];

                if (address.Equals(System.Net.IPAddress.IPv6None) ||
                    address.Equals(System.Net.IPAddress.IPv6Loopback)||
                    System.Net.IPAddress.IsLoopback(address)||
                    string.Compare(GetIpAddressString(address), EMPTY_IP_ADDRESS_STRING)==0)
                    continue;
                
                // Adds the separator only between entries, so the result never starts or ends with
                // ", ".
                if (adressSb.Length > 0) adressSb.Append(", ");
                adressSb.Append(GetIpAddressString(address));
                

            }
            return adressSb.ToString();
        }

        private string GetIpAddressString(System.Net.IPAddress addr)
        {
            byte[] bytes = addr.GetAddressBytes();
            StringBuilder result = new StringBuilder();
            for (int i = 0; i < bytes.Length; i++)
            {
                if (i > 0)
                {
                    result.Append(".");
                }
                result.Append(((int)bytes[i]).ToString());
            }

            return result.ToString();
        }


    }
}

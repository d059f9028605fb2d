/*
 * Provides static helpers: finding the directory an assembly was loaded from, decoding a
 * fixed-size byte field into a trimmed string, listing a type's public static field values, and
 * testing whether one string contains another. All GetCurrentDirectory overloads pass an Assembly
 * to the last overload. Each one either hands back the assembly's code base through an out
 * parameter or discards it. GetString works out whether the bytes are UTF-16 or ASCII, then cuts
 * the text at the first zero terminator inside the requested range.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Reflection;
using System.Data;
using System.IO;

namespace Alnotor.Common
{
    public class Helper
    {
        public static string GetCurrentDirectory()
        {
            String strCodeBase;
            return GetCurrentDirectory(out strCodeBase);
        }

        public static string GetCurrentDirectory(out String strCodeBase)
        {
            // Uses the assembly that Assembly.GetCallingAssembly reports for the method that
            // called this overload.
            return GetCurrentDirectory(Assembly.GetCallingAssembly(), out strCodeBase);
        }

        public static string GetCurrentDirectory(Type type)
        {
            String strCodeBase;
            return GetCurrentDirectory(type, out strCodeBase);
        }

        public static string GetCurrentDirectory(Type type, out String strCodeBase)
        {
            return GetCurrentDirectory(type.Assembly, out strCodeBase);
        }

        public static string GetCurrentDirectory(Assembly assembly)
        {
            String strCodeBase;
            return GetCurrentDirectory(assembly, out strCodeBase);
        }

        public static string GetCurrentDirectory(Assembly assembly, out String strCodeBase)
        {
            strCodeBase = assembly.GetName().CodeBase;
            Uri u = new Uri(strCodeBase);
            string path = System.IO.Path.GetDirectoryName(u.LocalPath);

            return path;
        }

        static public string GetString(byte[] bBuffer)
        {
            return GetString(bBuffer, 0);
        }

        static public string GetString(byte[] bBuffer, int nOffset)
        {
            return GetString(bBuffer, nOffset, bBuffer.Length - nOffset);
        }

        /// <summary>
        /// A null buffer gives an empty string, and so does length 0. Length 1 decodes one ASCII
        /// byte. For longer fields the text ends at the first zero unit found within nLength bytes
        /// from nOffset, or at the end of that range if there is none. Example: bytes 41 00 42 00
        /// 00 00 with offset 0 and length 6 are read as UTF-16; the scan stops at position 4, and
        /// "AB" is decoded.
        /// </summary>
        static public string GetString(byte[] bBuffer, int nOffset, int nLength)
        {
            string s = "";
            if (bBuffer == null) return s;

            // This branches on nLength, which the loops below also treat as a length counted from
            // nOffset.
            switch (nLength)
            {
                case 0:
                    break;
                case 1:
                    s = Encoding.ASCII.GetString(bBuffer, nOffset, nLength);
                    break;
                default:
                    int qt = 0;
                    System.Text.Encoding enc;

                    // A zero second byte is taken as the sign of UTF-16 little-endian text, where
                    // 'A' is stored as 41 00.
                    if (bBuffer[nOffset + 1] == 0)
                    {
                        qt = nOffset;
                        for (; qt < nLength + nOffset; qt += 2)
                        {
                            // The scan steps two bytes at a time. qt ends on the first zero
                            // character, which marks where the text ends.
                            if (BitConverter.ToUInt16(bBuffer, qt) == 0) break;
                        }
                        enc = System.Text.Encoding.Unicode;
                    }
                    else
                    {
                        qt = nOffset;
                        for (; qt < nLength + nOffset; qt++)
                        {
                            // The first zero byte ends the ASCII text. With no zero, qt stops at
                            // nOffset + nLength.
                            if (bBuffer[qt] == 0) break;
                        }
                        enc = System.Text.Encoding.ASCII;
                    }
                    s = enc.GetString(bBuffer, nOffset, qt - nOffset);
                    break;
            }

            // Trim removes any padding spaces left around the decoded text.
            return s.Trim();
        }

        public static List<T> GetEnumValues<T>()
        {
            var result = new List<T>();
            // Reads each public static field of T and casts its value to T. For an enum these
            // fields are its named members, so two names with the same value both appear.
            foreach (FieldInfo fieldInfo in typeof(T).GetFields(BindingFlags.Static | BindingFlags.Public))
                result.Add((T)fieldInfo.GetValue(null));
            return result;
        }
        public static bool StringContains(string source, string value)
        {
            // IndexOf(string) compares using the current culture. A null source throws, and an
            // empty value always counts as contained.
            return source.IndexOf(value) >= 0;
        }
    }
}

/*
 * Turns a string into a usable file name by replacing each character from a forbidden set with an
 * underscore. Only when something was replaced, it appends an underscore and a hexadecimal
 * MD5.Digest value of the original name, so different names whose replaced text coincides still
 * differ. Names without forbidden characters are returned unchanged.
 */
using System;
using System.IO;
using System.Text;

namespace Alnotor.Warehouse
{
    public class FileNameNormalizer
    {
        public static string NormalizeFileNameString(string fileName)
        {
            char[] invalidFileChars = Path.GetInvalidFileNameChars();

            return NormalizeFileNameStringInternal(fileName, invalidFileChars);
        }

        // for correct remove files on CF and SD is very important remove "*" character from name.
        public static string NormalizeCFFileNameString(string fileName)
        {
            // A fixed set, independent of Path.GetInvalidFileNameChars.
            char[] invalidFileChars = new char[] { '*', '|', '\\', ':', '\"', '<', '>', '?', '/' };

            return NormalizeFileNameStringInternal(fileName, invalidFileChars);
        }

        private static string NormalizeFileNameStringInternal(string fileName, char[] invalidChars)
        {
            if (invalidChars != null && invalidChars.Length != 0 && fileName.IndexOfAny(invalidChars) >= 0)
            {
                StringBuilder sb = new StringBuilder();
                foreach (char curch in fileName)
                    if (Array.IndexOf(invalidChars, curch) >= 0)
                        sb.Append("_");
                    else
                        sb.Append(curch);
                sb.Append("_");
                // {0:X8} gives uppercase hex padded to at least eight digits.
                string hashCode = String.Format("{0:X8}", MD5.Digest(fileName));
                sb.Append(hashCode);
                return sb.ToString();
            }

            return fileName;
        }
    }
}

using System;
using System.Text;

namespace Alnotor.Warehouse
{
    public class FileNameNormalizer
    {
        public static string NormalizeFileNameString(string fileName)
        {
            // http://msdn.microsoft.com/en-us/library/system.io.path.getinvalidfilenamechars.aspx

            char[] badchars = System.IO.Path.GetInvalidFileNameChars();                // these are badresult in Windows
            return NormalizeFileNameStringInternal(fileName, badchars);
        }

        public static string NormalizeCFFileNameString(string fileName)
        {
            char[] badchars = { '*', '|', '\\', ':', '\"', '<', '>', '?', '/' };          // these are badresult in Pocket Explorer
            return NormalizeFileNameStringInternal(fileName, badchars);
        }

        /// <summary>
        /// Each invalid character becomes one underscore, then "_" and a hex suffix of MD5.Digest
        /// of the original name are added, e.g. "a:b" becomes "a_b_" plus the hex. The hash keeps
        /// different originals apart and is stable between runs. Names with nothing to replace
        /// return unchanged; fileName must not be null.
        /// </summary>
        private static string NormalizeFileNameStringInternal(string fileName, char[] invalidChars)
        {
            if (invalidChars != null && invalidChars.Length > 0 && fileName.IndexOfAny(invalidChars) >= 0) // has badresult
            {
                var sb = new StringBuilder();
                foreach (char c in fileName)
                {
                    if (Array.IndexOf(invalidChars, c) >= 0)        // is a badresult char
                    {
                        sb.Append("_");             // bad is transformed into individual underscore,
                    }
                    else
                    {
                        sb.Append(c);               // good is kept
                    }
                }
                sb.Append("_");                       // terminate all filenames touched with one underscore

                // give it some randomness, for it to stay the same between runs:
                string hex = String.Format("{0:X8}", MD5.Digest(fileName));
                sb.Append(hex);

                return sb.ToString();
            }

            return fileName;
        }
    }
}

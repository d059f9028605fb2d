#pragma warning disable CA1303 // Do not pass literals as localized parameters

namespace Zebra
{
    using System.IO;
    using System.Text;

    /// <summary>
    /// ZPL helpers
    /// </summary>
    public static class ZPL
    {
        /// <summary>
        /// Reads the file all bytes as hexadeximal string representation.
        /// </summary>
        /// <param name="path">The file path.</param>
        /// <returns>Hexadeximal string.</returns>
        public static string ReadAllBytes(string path)
        {
            StringBuilder stringBuilder = new StringBuilder();
            using (FileStream fileStream = File.OpenRead(path))
            {
                while (fileStream.Position < fileStream.Length)
                {
                    // "X2" writes each byte as two uppercase hex digits, so 10 becomes "0A" and
                    // the output is twice the file length. An empty file gives an empty string.
                    stringBuilder.Append(fileStream.ReadByte().ToString("X2"));
                }
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Reads the file all bytes to base64.
        /// </summary>
        /// <param name="path">The file path.</param>
        /// <returns>Base64 representation of the file data.</returns>
        public static string ReadAllBytesToBase64(string path)
        {
            string base64String = System.Convert.ToBase64String(File.ReadAllBytes(path));
            // "<\\@" is the literal text <\@, and the Base64 ends with ">".
            string result = "<\\@" + base64String + ">";
            return result;
        }

        /// <summary>
        /// Reads the file all bytes to textual decimal byte representation.
        /// </summary>
        /// <param name="path">The file path.</param>
        /// <returns>The String.</returns>
        public static string ReadAllBytesBinary(string path)
        {
            StringBuilder stringBuilder = new StringBuilder();
            using (FileStream fileStream = File.OpenRead(path))
            {
                while (fileStream.Position < fileStream.Length)
                {
                    // Each byte is written in decimal without padding, so 7 gives "<\7>" and 200
                    // gives "<\200>".
                    stringBuilder.Append("<\\").Append(fileStream.ReadByte()).Append(">");
                }
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Builds the Godex command that loads a TrueType font.
        /// </summary>
        /// <param name="fontName">The font name.</param>
        /// <param name="path">The path to ttf file.</param>
        /// <returns>
        /// The string.
        /// </returns>
        public static string GodexLoadFont(string fontName, string path)
        {
            StringBuilder sb = new StringBuilder();

            using (FileStream fileStream = File.OpenRead(path))
            {
                // The header gives the font name and the byte count taken from the open stream, so
                // the size always matches the number of escaped bytes that follow. For example,
                // "~H,TTF,Arial,1024<CR>" is followed by 1024 escapes.
                sb.AppendFormat("~H,TTF,{0},{1}<CR>", fontName, fileStream.Length);

                while (fileStream.Position < fileStream.Length)
                {
                    sb.Append("<\\").Append(fileStream.ReadByte()).Append(">");
                }
            }

            return sb.ToString();
        }
    }
}

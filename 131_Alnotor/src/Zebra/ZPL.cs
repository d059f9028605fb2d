using System;
using System.IO;
using System.Text;

namespace Zebra
{
    /// <summary>
    /// This is a separate class from Alnotor.Printing.Commands.ZPL; the namespace decides which one
    /// a call binds to.
    /// </summary>
    public static class ZPL
    {
        /// <summary>
        /// Load file with image as Zpl command to print
        /// </summary>
        /// <param name="path">Path to file</param>
        /// <returns>Zpl command</returns>
        public static string ReadAllBytes(string path)
        {
            StringBuilder content = new StringBuilder();
            using (var reader = File.OpenRead(path))
            {
                // Bytes are read one at a time until the stream end, so an empty file returns an
                // empty string.
                while (reader.Position < reader.Length)
                {
                    // Each byte becomes two upper-case hex digits, so the result is twice the file
                    // length.
                    content.Append(reader.ReadByte().ToString("X2"));
                }

            }
            return content.ToString();
        }
        
        /// <summary>
        /// Load file with image as Base64 string.
        /// </summary>
        /// <param name="path">Path to file</param>
        /// <returns>Base64 string with special format to store on printer</returns>
        public static string ReadAllBytesToBase64(string path)
        {
            string base64 = Convert.ToBase64String(File.ReadAllBytes(path));
            // The base64 body is wrapped in <\@...> so it is sent as one escaped block.
            return "<\\@"+base64+">";
        }
        
        /// <summary>
        /// Load file with image as Binary format file.
        /// </summary>
        /// <param name="path">Path to file</param>
        /// <returns>Command to store on printer</returns>
        public static string ReadAllBytesBinary(string path)
        {
            StringBuilder content = new StringBuilder();
            using (var reader = File.OpenRead(path))
            {
                while (reader.Position < reader.Length)
                {
                    // Each byte is written as a decimal escape, for example 65 becomes <\65>, so
                    // control bytes survive text transport.
                    content.Append("<\\").Append(reader.ReadByte()).Append(">");
                }

            }
            return content.ToString();
        }
        /// <summary>
        /// Load font
        /// </summary>
        /// <param name="fontName">max 8 letter</param>
        /// <param name="path">Path to *.ttf file</param>
        /// <returns>command ready to load</returns>
        public static string GodexLoadFont(string fontName, string path)
        {
            StringBuilder content = new StringBuilder();
            
            using (var reader = File.OpenRead(path))
            {
                // The header carries the file length in bytes, which must equal the number of
                // escaped bytes that follow; fontName is used as given, without checking its
                // length.
                content.AppendFormat("~H,TTF,{0},{1}<CR>",fontName, reader.Length);
                while (reader.Position < reader.Length)
                {
                    content.Append("<\\").Append(reader.ReadByte()).Append(">");
                }

            }
            return content.ToString();
        }
    }
}

/*
 * Adds string writing to any Stream. Text is encoded to bytes and written at the current position,
 * and the WriteLine forms then append a CR LF pair. Overloads without a StreamingState use the
 * platform default encoding, while those with one use the state's code page. Each method returns
 * the same stream so calls can be chained.
 */
using System;
using System.Text;
using System.IO;
using Alnotor.Warehouse;

namespace Alnotor.Warehouse.Compact
{
    /// <summary>
    /// Inplace implementation of a few extension methods.
    /// </summary>
    public static class IOStream_ExtentionMethods
    {
        /// <summary>
        /// Carriage return and line feed bytes, written raw so the line end is the same in every
        /// encoding.
        /// </summary>
        private static byte[] cr = { 13, 10 };

        /// <summary>
        /// Write the string to the stream in default encoding.
        /// </summary>
        /// <param name="ns">Stream to write.</param>
        /// <param name="str">String to write.</param>
        /// <returns>Modified stream.</returns>
        public static Stream Write(this Stream ns, string str)
        {
            byte[] sByte = Encoding.Default.GetBytes(str);
            ns.Write(sByte, 0, sByte.Length);
            return ns;
        }

        /// <summary>
        /// Writes the string line to the stream in default encoding.
        /// </summary>
        /// <param name="ns">Stream to write.</param>
        /// <param name="str">String to write.</param>
        /// <returns>Modified stream.</returns>
        public static Stream WriteLine(this Stream ns, string str)
        {
            // Resolves to the extension above because Stream has no Write(string) member. The text
            // is encoded, but the terminator is written as raw bytes.
            ns.Write(str);
            ns.Write(cr, 0, cr.Length);
            return ns;
        }

        /// <summary>
        /// Writes the string to the stream in the state's code page (written from LabelTemplate's label writes).
        /// </summary>
        public static Stream Write(this Stream ns, string str, StreamingState state)
        {
            // GetEncoding throws for a code page the platform does not support, before any byte is
            // written.
            byte[] sByte = Encoding.GetEncoding(state.Codepage).GetBytes(str);
            ns.Write(sByte, 0, sByte.Length);
            return ns;
        }

        /// <summary>
        /// Same as WriteLine without a state, except that the text is encoded with state.Codepage.
        /// </summary>
        public static Stream WriteLine(this Stream ns, string str, StreamingState state)
        {
            ns.Write(str, state);
            ns.Write(cr, 0, cr.Length);
            return ns;
        }

    }
}

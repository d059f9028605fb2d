/*
 * Provides string search helpers that take a byte array as the pattern, decode it as ASCII and
 * cache the text per array; Split walks the string through repeated IndexOf calls.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Alnotor.Compact.Core
{
    internal static class String_Ext
    {

        /// <summary>
        /// Keyed by array reference, so only the same array instance hits; an equal copy adds a new
        /// entry.
        /// </summary>
        static Dictionary<byte[], string> cache = new Dictionary<byte[], string>();

        public static string AsString(this byte[] array)
        {
            string res;
            if (!cache.TryGetValue(array, out res))
                cache.Add(array, res = Encoding.ASCII.GetString(array, 0, array.Length));
            
            return res;
        }

        public static int IndexOf(this string str, int index, byte[] data)
        {
            return str.IndexOf(data.AsString(), index);
        }

        public static bool EndsWith(this string str, byte[] data)
        {
            return str.EndsWith(data.AsString());
        }

        public static bool StartsWith(this string str, byte[] data)
        {
            return str.StartsWith(data.AsString());
        }

        /// <summary>
        /// Keeps empty pieces: splitting "a,,b" on the bytes of "," yields "a", "", "b", and a
        /// string without the separator yields itself once.
        /// </summary>
        public static IEnumerable<string> Split(this string str, byte[] data)
        {
            int index = 0;
            while (true)
            {
                int nextIndex = str.IndexOf(index, data);
                if (nextIndex == -1) { yield return str.Substring(index); yield break; }

                yield return str.Substring(index, nextIndex - index);
                index = nextIndex + data.Length;
            }
        }
        
    }
}

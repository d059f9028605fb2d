/*
 * Static helpers for char, int and byte arrays: ASCII upper-casing in place, and single-element
 * insert and remove that return a resized array the caller must keep using. The multi-element
 * Insert overloads call the single-element Insert once per item and advance the position each
 * time, so the inserted run keeps its order.
 */
using System;

namespace ArrayEx
{
    public static class ArrayExtensions
    {
        /// <summary>
        /// Only 'a' through 'z' are shifted down by 32 to 'A' through 'Z', and they are written
        /// into the given array, which is also returned. Other characters, including non-ASCII
        /// letters, are left as they are.
        /// </summary>
        public static char[] ToUpper(char[] data)
        {
            for (var i = 0; i < data.Length; i++)
            {
                if (data[i] >= 'a' && data[i] <= 'z')
                {
                    data[i] -= (char)32;
                }
            }
            return data;
        }

        public static int[] Insert(int[] data, int position, int value)
        {
            var count = data.Length + 1;

            if (position > count)
            {
                throw new ArgumentOutOfRangeException("position");
            }

            // Array.Resize allocates a new array and assigns it only to the local parameter. The
            // caller's array keeps its old length, so the insert is held only in the returned
            // array.
            Array.Resize(ref data, count);

            // Walks from the new last slot down to position + 1, moving each element one place
            // right, then fills the freed slot. Example: {1,2,3} with position 1 and value 9
            // resizes to {1,2,3,0}, shifts to {1,2,2,3} and yields {1,9,2,3}.
            for (var i = count - 1; i > position; i--)
            {
                data[i] = data[i - 1];
            }

            data[position] = value;

            return data;
        }

        public static byte[] Insert(byte[] data, int position, byte value)
        {
            var count = data.Length + 1;

            if (position > count)
            {
                throw new ArgumentOutOfRangeException("position");
            }

            Array.Resize(ref data, count);

            for (var i = count - 1; i > position; i--)
            {
                data[i] = data[i - 1];
            }

            data[position] = value;

            return data;
        }

        public static byte[] Insert(byte[] data, int position, byte[] bytes)
        {
            // Each pass reallocates the array. For bytes {7,8} at position 2 in {1,2,3}, the first
            // pass gives {1,2,7,3} and the second inserts 8 at 3, giving {1,2,7,8,3}. An empty
            // bytes array returns data unchanged.
            for (var i = 0; i < bytes.Length; i++)
            {
                data = Insert(data, position, bytes[i]);
                position++;
            }
            return data;
        }

        public static char[] Insert(char[] data, int position, char value)
        {
            var count = data.Length + 1;

            if (position > count)
            {
                throw new ArgumentOutOfRangeException("position");
            }

            Array.Resize(ref data, count);

            for (var i = count - 1; i > position; i--)
            {
                data[i] = data[i - 1];
            }

            data[position] = value;

            return data;
        }

        public static char[] Insert(char[] data, int position, char[] chars)
        {
            for (var i = 0; i < chars.Length; i++)
            {
                data = Insert(data, position, chars[i]);
                position++;
            }
            return data;
        }

        public static char[] Insert(char[] data, int position, string str)
        {
            for (var i = 0; i < str.Length; i++)
            {
                data = Insert(data, position, str[i]);
                position++;
            }
            return data;
        }

        public static char[] Remove(char[] data, int position)
        {
            var count = data.Length;

            if (position > count)
            {
                throw new ArgumentOutOfRangeException("position");
            }

            // Later elements are moved left inside the caller's array before the shorter copy is
            // made, so the passed array changes too. {1,2,3} with position 0 becomes {2,3,3}
            // there, and {2,3} is returned.
            for (var i = position; i < count - 1; i++)
            {
                data[i] = data[i + 1];
            }

            Array.Resize(ref data, count - 1);

            return data;
        }

        public static byte[] Remove(byte[] data, int position)
        {
            var count = data.Length;

            if (position > count)
            {
                throw new ArgumentOutOfRangeException("position");
            }

            for (var i = position; i < count - 1; i++)
            {
                data[i] = data[i + 1];
            }

            Array.Resize(ref data, count - 1);

            return data;
        }
    }
}

/*
 * Copies any sequence into an array plus a count, for callers that then want a right-sized array
 * through ToArray. Items can be longer than Count, and Items is null when the source is empty.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Alnotor.Core
{
    internal struct Buffer<TElement>
    {
        internal TElement[] Items;
        internal int Count;

        internal Buffer(IEnumerable<TElement> source)
        {
            TElement[] array = null;
            int length = 0;
            // Collections report their size, so one exact-size array is filled by CopyTo; other
            // sequences are read one element at a time.
            ICollection<TElement> is2 = source as ICollection<TElement>;
            if (is2 != null)
            {
                length = is2.Count;
                if (length > 0)
                {
                    array = new TElement[length];
                    is2.CopyTo(array, 0);
                }
            }
            else
            {
                foreach (TElement local in source)
                {
                    if (array == null)
                    {
                        array = new TElement[4];
                    }
                    else if (array.Length == length)
                    {
                        // Capacity goes 4, 8, 16, ...; checked makes an overflowing doubling throw
                        // instead of wrapping.
                        TElement[] destinationArray = new TElement[checked(length * 2)];
                        System.Array.Copy(array, 0, destinationArray, 0, length);
                        array = destinationArray;
                    }
                    array[length] = local;
                    length++;
                }
            }
            this.Items = array;
            this.Count = length;
        }

        internal TElement[] ToArray()
        {
            if (this.Count == 0)
            {
                return new TElement[0];
            }
            // An exact fit returns Items itself, not a copy, so the result shares storage with
            // this buffer.
            if (this.Items.Length == this.Count)
            {
                return this.Items;
            }
            TElement[] destinationArray = new TElement[this.Count];
            System.Array.Copy(this.Items, 0, destinationArray, 0, this.Count);
            return destinationArray;
        }
    }

}

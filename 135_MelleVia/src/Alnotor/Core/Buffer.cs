/*
 * Gathers any sequence into an array plus a Count of used slots. Collections are copied with one
 * CopyTo, other sequences grow by doubling from four slots, and ToArray trims the result to Count.
 */
using System.Collections.Generic;

namespace Alnotor.Core
{
    internal struct Buffer<TElement>
    {
        internal TElement[] Items;
        internal int Count;

        internal Buffer(IEnumerable<TElement> source)
        {
            TElement[] array = null;
            int num = 0;
            var collection = source as ICollection<TElement>;
            if (collection != null)
            {
                num = collection.Count;
                if (num > 0)
                {
                    array = new TElement[num];
                    collection.CopyTo(array, 0);
                }
            }
            else
            {
                foreach (TElement item in source)
                {
                    if (array == null)
                    {
                        array = new TElement[4];
                    }
                    else if (array.Length == num)
                    {
                        // checked makes a doubling past int.MaxValue throw OverflowException
                        // instead of requesting a negative array size.
                        var destinationArray = new TElement[checked(num * 2)];
                        System.Array.Copy(array, 0, destinationArray, 0, num);
                        array = destinationArray;
                    }
                    array[num] = item;
                    num++;
                }
            }
            // An empty source leaves Items null with Count 0, and ToArray then returns a fresh
            // empty array.
            Items = array;
            Count = num;
        }

        internal TElement[] ToArray()
        {
            if (Count == 0) return new TElement[0];
            // When the array is exactly full it is returned as is, not copied, so the caller
            // shares it with this buffer.
            if (Items.Length == Count) return Items;

            var array = new TElement[Count];
            System.Array.Copy(Items, 0, array, 0, Count);
            return array;
        }
    }
}

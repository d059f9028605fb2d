/*
 * Supplies Queue and Enum helpers for the masked-edit code. HasFlag is true when the two values
 * share any bit, not only when all bits match.
 */
using System;
using System.Collections.Generic;

namespace Alnotor.CompactForms.MaskedEditText {
    internal static class Extensions {
        internal static bool TryDequeue<T>(this Queue<T> obj, out T item) {
            item = default(T);
            if (obj.Count == 0)
                return false;
            item = obj.Dequeue();
            return true;
        }

        internal static bool HasFlag(this Enum item1, Enum item2) {
            return (Convert.ToInt32(item1) & Convert.ToInt32(item2)) != 0;
        }
    }
}

/*
 * Sorts document descriptions for non-generic collections: finished ones come before unfinished
 * ones, then the newest come first.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Runtime.InteropServices;

namespace Alnotor.Warehouse
{
    [ComVisible(false)]
    class DocumentDescriptionComparer: IComparer
    {
        public DocumentDescriptionComparer()
        { }

        public int Compare(object x, object y)
        {
            DocumentDescription a = x as DocumentDescription;
            DocumentDescription b = y as DocumentDescription;

            // Finished ranks ahead. When both have the same state, the operands are swapped so a
            // later CreateDate gives a negative result; for example, a created after b sorts ahead
            // of b.
            if (a.Finished && !b.Finished)
                return -1;
            else if (!a.Finished && b.Finished)
                return 1;
            else
                return b.CreateDate.CompareTo(a.CreateDate);
        }
    }
}

/*
 * Orders full documents the same way as the description comparer: finished ones first, then by
 * descending creation date, so the most recently created document leads each group.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Runtime.InteropServices;

namespace Alnotor.Warehouse
{
    [ComVisible(false)]
    class DocumentsComparer: IComparer
    {
        public DocumentsComparer()
        { }

        public int Compare(object x, object y)
        {
            Document a = x as Document;
            Document b = y as Document;

            if (a.Finished && !b.Finished)
                return -1;
            else if (!a.Finished && b.Finished)
                return 1;
            else
                return b.CreateDate.CompareTo(a.CreateDate);

        }
    }
}

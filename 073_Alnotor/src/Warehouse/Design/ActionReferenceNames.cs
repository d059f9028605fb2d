/*
 * String extensions that test, case-insensitively, whether a name is one of the undo aliases or
 * one of the back aliases. A null name matches nothing and yields false.
 */
using System;
using System.Windows.Forms;

namespace Alnotor.Warehouse.Design
{
    using Alnotor.Warehouse;

    internal static class ActionReferenceNames
    {
        public static bool IsUndoName(this string name)
        {
            if (String.Compare(name, "cancel", true) == 0 || String.Compare(name, "undo", true) == 0)
                return true;
            return false;
        }

        public static bool IsBackName(this string name)
        {
            // Also accepts "endsub", which is not among ActionReferenceEditor's predefined names.
            if (String.Compare(name, "finishproc", true) == 0 || String.Compare(name, "back", true) == 0 || String.Compare(name, "endsub", true) == 0)
                return true;
            return false;
        }
    }
}

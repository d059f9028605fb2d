/*
 * Runs a list item's calculation callback and, when a local scope is given, wraps the call in an
 * ActionSessionTempInplace that adds "Item", the item's Tag, and "ListIndex", its position counted
 * from 1.
 */
using Alnotor.CompactForms;
using Alnotor.Parsing;
using Alnotor.Warehouse.Compact.Core;
using System;
using System.Collections.Generic;
using System.Threading;

namespace Alnotor.Warehouse.Compact.Forms.ListItems
{
    public static class ListItemExpressionCalc
    {
        public static void ExecuteListItemSessionCalcs(ListItem li, ILocalScope localScope, ThreadStart calcFunc)
        {
            if (calcFunc == null)
                return;
            // With no scope the callback runs without the item entries.
            if (localScope == null)
            {
                calcFunc();
                return;
            }
            using (new ActionSessionTempInplace(localScope, new KeyValuePair<string, object>[]
            {
                new KeyValuePair<string, object>("Item", li.Tag),
                new KeyValuePair<string, object>("ListIndex", li.Index + 1)
            }))
            {
                calcFunc();
            }
        }
    }
}

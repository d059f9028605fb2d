/*
 * Translates type names to replacement names through a fixed table filled once by the static
 * constructor. GetTypeFullName returns the table's value for an exact, case-sensitive key, and
 * returns the input unchanged otherwise, so null and empty strings pass straight through. The
 * table lists both namespace-qualified and bare spellings, so either form of a name finds its
 * match. The Type overload feeds Type.FullName into the string overload.
 */
using System;
using System.Collections.Generic;

namespace Alnotor
{
    public class MatchingTypes
    {

        //
        // Move classes to their native home in .NET Core
        //
        private static Dictionary<string, string> _matchingTypes;

        static MatchingTypes()
        {
            // A duplicate key in this initializer would throw inside the static constructor, and
            // every later use of the class would fail.
            _matchingTypes = new Dictionary<string, string>() {
                { "Alnotor.Warehouse.PackingCollection", "Alnotor.Warehouse.InventoryItemRecord" },
                { "Alnotor.Warehouse.PackedProductCollection", "Alnotor.Warehouse.InventoryItemRecordCollection" },
                { "Alnotor.Warehouse.ContainersAccessObject", "Alnotor.Warehouse.Containers" },
                { "Alnotor.Warehouse.CustomSettingsAccessObject", "Alnotor.Warehouse.CustomSettings" },
                { "Alnotor.Warehouse.HybridTable", "Alnotor.Warehouse.Table" },

                { "PackingCollection", "InventoryItemRecord" },
                { "PackedProductCollection", "InventoryItemRecordCollection" },
                { "ContainersAccessObject", "Containers" },
                { "CustomSettingsAccessObject", "CustomSettings" },
                { "HybridTable", "Table" },

                { "Alnotor.PrintingAccessObject", "Alnotor.Printing" },
                { "PrintingAccessObject", "Printing" },

                { "Alnotor.Warehouse.ProductsAccessObject", "Alnotor.Warehouse.Inventory" },
                { "ProductsAccessObject", "Inventory" },

                { "SelectedLines", "Collection" },
                { "Items", "Collection" },
                { "SelectedLine", "Object"},
                { "SelectedItem", "Object"},
                { "Item", "Object"},

                { "Alnotor.Compact.Common.IPicture", "Alnotor.Warehouse.Picture" },
                { "Alnotor.Warehouse.IExpandable", "System.Object" }
            };
        }

        public static string GetTypeFullName(string typeFullName)
        {
            if (string.IsNullOrEmpty(typeFullName))
            {
                return typeFullName;
            }

            string matchedName;
            // For example "HybridTable" gives "Table" and "Item" gives "Object", while
            // "hybridtable" finds nothing and comes back as given.
            if (_matchingTypes.TryGetValue(typeFullName, out matchedName))
            {
                return matchedName;
            }

            return typeFullName;
        }

        public static string GetTypeFullName(Type type)
        {
            // A null type throws here; a type whose FullName is null yields null through the empty
            // check.
            return GetTypeFullName(type.FullName);
        }

    }
}

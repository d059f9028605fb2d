/*
 * Stores values of spreadsheet properties per row or column index in a nested dictionary, first by
 * property and then by index, with the property's DefaultValue returned for anything not stored.
 * Every get and set first passes the index through the renumeration map, so the same property
 * values can follow a reordered index.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace Alnotor.Windows.Controls
{
    /// <summary>   Spreadsheet properties: helps to manage spreadsheet properties 
    ///             using the "property-first" approach. </summary>
    
    public class SpreadsheetProperties
    {
        /// <summary>
        /// Maps an incoming index to the index under which values are stored; an index missing from
        /// the map is used unchanged.
        /// </summary>
        Dictionary<int, int> indexRenumeration = new Dictionary<int, int>();
        Dictionary<SpreadsheetProperty, Dictionary<int, object>> properties = new Dictionary<SpreadsheetProperty, Dictionary<int, object>>();

        public SpreadsheetProperties()
        {
        }

        /// <summary>
        /// Keeps the caller's dictionary by reference, so Clear also empties it; stored values are
        /// not moved to the new mapping.
        /// </summary>
        internal void OverrideIndexRenumeration(Dictionary<int, int> indexRenumeration)
        {
            this.indexRenumeration = indexRenumeration;
        }

        public T GetPropertyValue<T>(SpreadsheetProperty property, int index)
        {
            if (indexRenumeration.ContainsKey(index)) index = indexRenumeration[index];
            Dictionary<int, object> colProps;
            if (!properties.TryGetValue(property, out colProps)) return (T)property.DefaultValue;
            object value;
            if (colProps.TryGetValue(index, out value)) return (T)value;
            return (T)property.DefaultValue;
        }

        public T SetPropertyValue<T>(SpreadsheetProperty property, int index, T value)
        {
            if (indexRenumeration.ContainsKey(index)) index = indexRenumeration[index];
            Dictionary<int, object> colProps;
            if (!properties.TryGetValue(property, out colProps)) { colProps = new Dictionary<int, object>(); properties.Add(property, colProps); }
            object prev;
            // The first set for an index stores the value even when it equals the default; only a
            // later set back to the default removes the entry.
            if (!colProps.TryGetValue(index, out prev))
            {
                prev = (T)property.DefaultValue;
                colProps[index] = value;
            }
            else
            {
                if (object.Equals(value, property.DefaultValue)) colProps.Remove(index);
                else colProps[index] = value;
            }
            return (T)prev;
        }

        /// <summary>
        /// Reverse lookup: with map {3→7}, passing 7 returns 3, while 5 returns 5.
        /// </summary>
        private int GetSpreadsheetIndex(int datasourceIndex)
        {
            if (indexRenumeration.ContainsValue(datasourceIndex))

                foreach (var index in indexRenumeration.Keys)
                    if (indexRenumeration[index] == datasourceIndex)
                        return index;

            return datasourceIndex;
        }

        public void Clear()
        {
            indexRenumeration.Clear();
            properties.Clear();
        }
    }
}

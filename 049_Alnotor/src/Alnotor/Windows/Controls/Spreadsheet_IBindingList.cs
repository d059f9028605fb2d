/*
 * Contract exposing a row list with events for added rows, removed rows and changed values.
 */
using System;
using System.Collections;

namespace Alnotor.Windows.Controls
{
    public interface Spreadsheet_IBindingList
    {
        IList Rows { get; }

        event Action<object> RowAdded;

        event Action<object> RowRemoved;

        event ObjectChangedEventHandler ValueChanged;
    }
}

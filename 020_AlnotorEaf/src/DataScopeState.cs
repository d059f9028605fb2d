/*
 * Declares the three states a data scope passes through and the undo/redo command delegate.
 */
using System.Windows;
using System.Windows.Controls;

namespace Alnotor.Eaf {
    public enum DataScopeState {
        Opened,
        Committing,
        Rollbacking,
    }

    public delegate void UndoRedoCommandHandler(object sender, UndoRedoCommandEventArgs e);

}

using System;

namespace Alnotor.CompactForms
{
    /// <summary>
    /// A text box's new selection (in no part: written from its caller InnerTextBox): where it starts and how long it
    /// is; a handler clears NeedBase to keep the editor from seeing the change.
    /// </summary>
    public class SelectionChangedEventArgs : EventArgs
    {
        public SelectionChangedEventArgs(int start, int length)
        {
            Start = start;
            Length = length;
        }

        public int Start { get; }

        public int Length { get; }

        public bool NeedBase { get; set; } = true;
    }

    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);
}

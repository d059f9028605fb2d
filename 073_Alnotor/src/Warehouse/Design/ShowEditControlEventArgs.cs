/*
 * Event data that pairs an edit control with the caption to show for it. Both values are fixed at
 * construction and exposed read-only.
 */
using System;
using System.Windows.Forms;

namespace Alnotor.Warehouse.Design
{
    class ShowEditControlEventArgs: EventArgs
    {
        Control editControl;
        string caption;
        public ShowEditControlEventArgs(string caption, Control editControl)
        {
            this.caption = caption;
            this.editControl = editControl;
        }
        public Control EditControl { get { return editControl; } }
        public string Caption { get { return caption; } }
    }
}

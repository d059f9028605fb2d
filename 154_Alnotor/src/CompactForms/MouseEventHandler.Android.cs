namespace Alnotor.CompactForms
{
    /// <summary>
    /// A touch's handler (the Android version of GlobacheAttributes' MouseEventHandler, over the Android forms'
    /// System.Windows.Forms.MouseEventArgs; its caller is InnerTextBox).
    /// </summary>
    public delegate void MouseEventHandler(System.Windows.Forms.MouseEventArgs e);
}

namespace Alnotor.CompactForms
{
    /// <summary>
    /// The control a popup (PopupFormControl) gives the activation back to; written from its caller.
    /// </summary>
    public static class PopupForm
    {
        public static System.Windows.Forms.Control HostControl { get; set; }
    }
}

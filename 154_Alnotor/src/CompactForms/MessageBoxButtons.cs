namespace Alnotor.CompactForms
{
    /// <summary>
    /// An enumeration describes which dialog buttons can be enabled
    /// </summary>
    public enum MessageBoxButtons
    {
        OK,
        OKCancel,
        AbortRetryIgnore,
        YesNoCancel,
        YesNo,
        RetryCancel,
        YesNoNever,
        // the names the Android drivers (014, 025) give OK and OKCancel
        Ok = OK,
        OkCancel = OKCancel
    }

    /// <summary>
    /// An enumeration describes a user's response to the dialog
    /// </summary>
    public enum DialogResult
    {
        None,
        OK,
        Cancel,
        Abort,
        Retry,
        Ignore,
        Yes,
        No,
        /// <summary>
        /// Never is fixed at 9, which leaves 8 unused, so values must not be treated as
        /// consecutive.
        /// </summary>
        Never = 9
    }
}

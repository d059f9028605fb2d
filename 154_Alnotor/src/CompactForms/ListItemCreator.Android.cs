namespace Alnotor.CompactForms
{
    /// <summary>
    /// The Android forms' maker of list items (the Android version of the shared ListItemCreator, in no part: written
    /// from its Android caller, ComboBox, and IListBox): it knows the list (or combo box) it makes items for.
    /// </summary>
    public class ListItemCreator
    {
        /// <summary>The list the items are made for.</summary>
        public IListBox HostListBox { get; private set; }

        internal void SetHostListBox(IListBox hostListBox)
        {
            HostListBox = hostListBox;
        }
    }
}

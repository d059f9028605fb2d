namespace Alnotor.CompactForms
{
    /// <summary>
    /// A column of the forms' ListBox: its title and width (written from its callers, the combo boxes' drop lists).
    /// </summary>
    public class ColumnHeader
    {
        public ColumnHeader(string text, Length width)
        {
            Text = text;
            Width = width;
        }

        public string Text { get; set; }

        public Length Width { get; set; }
    }
}

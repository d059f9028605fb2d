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

    /// <summary>
    /// The ListBox's columns; TotalWidths gives their widths in pixels over the list's width (a multicolumn row lays
    /// its cells out by them). Written from its callers.
    /// </summary>
    public class ColumnHeaderCollection : System.Collections.Generic.List<ColumnHeader>
    {
        private readonly System.Windows.Forms.Control owner;

        public ColumnHeaderCollection(System.Windows.Forms.Control owner)
        {
            this.owner = owner;
        }

        public int[] TotalWidths
        {
            get { return ConvertAll(h => h.Width.ConvertToPixels(owner.ClientSize.Width)).ToArray(); }
        }
    }
}

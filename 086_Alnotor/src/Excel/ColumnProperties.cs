using System.Windows.Media;

namespace Alnotor.Excel
{
    /// <summary>
    /// A worksheet column's settings for the spreadsheet that shows it: its 1-based index in the used range, the
    /// name it is looked up by, the title shown over it and its colours (null keeps the grid's own).
    /// </summary>
    public class ColumnProperties
    {
        public ColumnProperties(int index)
        {
            Index = index;
            Name = "Колонка " + index;
            Title = Name;
        }

        public int Index { get; private set; }
        public string Name { get; set; }
        public string Title { get; set; }
        // Kept as object: a worksheet, which holds a list of these, then loads where WPF's brushes do not (Mono).
        private object background, foreground;

        public Brush Background { get { return (Brush)background; } set { background = value; } }
        public Brush Foreground { get { return (Brush)foreground; } set { foreground = value; } }
    }
}

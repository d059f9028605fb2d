using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Alnotor.Barcoding;

namespace Alnotor.Reporting
{
    /// <summary>
    /// The designer's editor: a RichTextBox that also edits the barcodes, lists and repetitive
    /// ranges of a report template.
    /// </summary>
    public class RichTextBoxEx : RichTextBox, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        void OnPropertyChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        protected override void OnSelectionChanged(RoutedEventArgs e)
        {
            base.OnSelectionChanged(e);
            OnPropertyChanged("SelectedBarcodeControl");
            OnPropertyChanged("SelectedBarcodeSymbologyType");
            OnPropertyChanged("SelectedBarcodeText");
            OnPropertyChanged("SelectedDemoBarcodeText");
            OnPropertyChanged("SelectedTextMarkerStyle");
        }

        /// <summary>The barcode in the selection or next to the caret, else null.</summary>
        public BarcodeControl SelectedBarcodeControl
        {
            get
            {
                var inSelection = Selection.EnumerateElements().OfType<BarcodeControl>().FirstOrDefault();
                if (inSelection != null) return inSelection;
                foreach (var direction in new[] { LogicalDirection.Forward, LogicalDirection.Backward })
                    if (CaretPosition.GetAdjacentElement(direction) is InlineUIContainer container && container.Child is BarcodeControl control)
                        return control;
                return null;
            }
        }

        /// <summary>
        /// The selected barcode's symbology; setting it with no barcode selected inserts a new
        /// barcode at the caret.
        /// </summary>
        public BarcodeSymbologyType SelectedBarcodeSymbologyType
        {
            get
            {
                var control = SelectedBarcodeControl;
                return control == null ? BarcodeSymbologyType.None : control.SymbologyType;
            }
            set
            {
                var control = SelectedBarcodeControl;
                if (control != null)
                    control.SymbologyType = value;
                else if (value != BarcodeSymbologyType.None)
                {
                    control = new BarcodeControl { SymbologyType = value, BarcodeText = "[Barcode]" };
                    new InlineMedia(control, CaretPosition);
                }
                OnPropertyChanged("SelectedBarcodeControl");
                OnPropertyChanged("SelectedBarcodeSymbologyType");
            }
        }

        public string SelectedBarcodeText
        {
            get { return SelectedBarcodeControl?.BarcodeText; }
            set
            {
                var control = SelectedBarcodeControl;
                if (control == null) return;
                control.BarcodeText = value;
                OnPropertyChanged("SelectedBarcodeText");
            }
        }

        public string SelectedDemoBarcodeText
        {
            get { return SelectedBarcodeControl?.DemoBarcodeText; }
            set
            {
                var control = SelectedBarcodeControl;
                if (control == null) return;
                control.DemoBarcodeText = value;
                OnPropertyChanged("SelectedDemoBarcodeText");
            }
        }

        /// <summary>
        /// The list style of the selected paragraphs; None takes them out of their list.
        /// </summary>
        public TextMarkerStyle SelectedTextMarkerStyle
        {
            get
            {
                var list = Selection.Start.Paragraph?.Parent is ListItem item ? item.List : null;
                return list == null ? TextMarkerStyle.None : list.MarkerStyle;
            }
            set
            {
                var current = SelectedTextMarkerStyle;
                if (current == value) return;
                bool numbered = value >= TextMarkerStyle.LowerRoman && value <= TextMarkerStyle.Decimal;
                bool currentNumbered = current >= TextMarkerStyle.LowerRoman && current <= TextMarkerStyle.Decimal;
                if (value == TextMarkerStyle.None)
                    (currentNumbered ? EditingCommands.ToggleNumbering : EditingCommands.ToggleBullets).Execute(null, this);
                else
                {
                    if (current == TextMarkerStyle.None)
                        (numbered ? EditingCommands.ToggleNumbering : EditingCommands.ToggleBullets).Execute(null, this);
                    if (Selection.Start.Paragraph?.Parent is ListItem item)
                        item.List.MarkerStyle = value;
                }
                OnPropertyChanged("SelectedTextMarkerStyle");
            }
        }

        /// <summary>
        /// Sets a property of an element of the document inside the current change block (the
        /// document records it for undo).
        /// </summary>
        public void AddPropertyChange(object target, PropertyInfo property, object value)
        {
            property.SetValue(target, value, null);
        }

        /// <summary>The height the content takes, from the top of the editor to its last line.</summary>
        public double BottomLineHeight
        {
            get
            {
                if (Document == null) return 0;
                Rect end = Document.ContentEnd.GetCharacterRect(LogicalDirection.Backward);
                return end.IsEmpty ? 0 : end.Bottom + Padding.Bottom + Document.PagePadding.Bottom;
            }
        }

        /// <summary>Selects the line at the point.</summary>
        public void SelectLine(Point point)
        {
            SelectLine(point, point);
        }

        /// <summary>Selects the lines from the one at point1 to the one at point2.</summary>
        public void SelectLine(Point point1, Point point2)
        {
            TextPointer p1 = GetPositionFromPoint(point1, true);
            TextPointer p2 = GetPositionFromPoint(point2, true);
            if (p1 == null || p2 == null) return;
            if (p1.CompareTo(p2) > 0) { var t = p1; p1 = p2; p2 = t; }
            TextPointer start = p1.GetLineStartPosition(0) ?? p1;
            TextPointer end = p2.GetLineStartPosition(1) ?? Document.ContentEnd;
            Selection.Select(start, end);
        }

        public Rect GetRectangleForTextRange(FlowDocumentReportRange range)
        {
            if (range == null || Document == null) return Rect.Empty;
            return range.GetContent(Document).GetBounds();
        }

        public void Select(FlowDocumentReportRange range)
        {
            if (range == null || Document == null) return;
            Selection.Select(range.GetStart(Document), range.GetEnd(Document));
        }

        /// <summary>The barcode a block holds (in a paragraph's inlines or as its UI element), else null.</summary>
        public static BarcodeControl GetBarcodeControlFromPositionObject(Block block)
        {
            if (block is Paragraph paragraph)
                return paragraph.Inlines.OfType<InlineUIContainer>().Select(i => i.Child).OfType<BarcodeControl>().FirstOrDefault();
            if (block is BlockUIContainer container)
                return container.Child as BarcodeControl;
            return null;
        }
    }
}

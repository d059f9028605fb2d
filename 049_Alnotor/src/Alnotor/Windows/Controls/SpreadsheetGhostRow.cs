/*
 * A non-focusable WPF control for a spreadsheet row that holds no source record and shows
 * per-column values instead. Those values come from Data, looked up by the spreadsheet's
 * data-adapter column name. A value equal to SpreadsheetGhostRowData.SumAboveValue is replaced by
 * the column's sum above. Alignment falls back to the spreadsheet's column alignment. The control
 * remembers the last rectangle given to its own Arrange and the last visibility requested through
 * its own Visibility property.
 */
using System;
using System.Windows;
using System.Windows.Controls;


namespace Alnotor.Windows.Controls
{
    public class SpreadsheetGhostRow : Control
    {
        public static DependencyProperty AlignmentProperty = DependencyProperty.Register("Alignment", typeof(System.Windows.TextAlignment), typeof(SpreadsheetGhostRow), new FrameworkPropertyMetadata(TextAlignment.Center));
        public static DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(SpreadsheetGhostRow), new FrameworkPropertyMetadata(string.Empty));
        public static DependencyProperty IsVisibleIfSpreadsheetIsReadOnlyProperty = DependencyProperty.Register("IsVisibleIfSpreadsheetIsReadOnly", typeof(bool), typeof(SpreadsheetGhostRow), new FrameworkPropertyMetadata(true));
        /// <summary>
        /// The visibility last set through the public Visibility property. UIElementVisibility
        /// changes the element itself but leaves this field as it was.
        /// </summary>
        private Visibility visibility;
        private Rect bounds;
        private SpreadsheetGhostRowDataCollection data = new SpreadsheetGhostRowDataCollection();

        public SpreadsheetGhostRow()
        {
            this.Focusable = false;
        }

        public SpreadsheetGhostRowDataCollection Data
        {
            get
            {
                return this.data;
            }
        }

        public TextAlignment Alignment
        {
            get
            {
                return (TextAlignment)this.GetValue(SpreadsheetGhostRow.AlignmentProperty);
            }
            set
            {
                this.SetValue(SpreadsheetGhostRow.AlignmentProperty, value);
            }
        }

        public string Text
        {
            get
            {
                return (string)this.GetValue(SpreadsheetGhostRow.TextProperty);
            }
            set
            {
                this.SetValue(SpreadsheetGhostRow.TextProperty, value);
            }
        }

        public bool IsVisibleIfSpreadsheetIsReadOnly
        {
            get
            {
                return (bool)this.GetValue(SpreadsheetGhostRow.IsVisibleIfSpreadsheetIsReadOnlyProperty);
            }
            set
            {
                this.SetValue(SpreadsheetGhostRow.IsVisibleIfSpreadsheetIsReadOnlyProperty, value);
            }
        }

        /// <summary>
        /// Because this uses `new` rather than override, a caller holding the control as a
        /// UIElement sets base.Visibility directly and leaves the stored field unchanged.
        /// </summary>
        public new Visibility Visibility
        {
            get
            {
                return this.visibility;
            }
            set
            {
                this.visibility = value;
                base.Visibility = value;
            }
        }

        internal Visibility UIElementVisibility
        {
            get
            {
                return base.Visibility;
            }
            set
            {
                base.Visibility = value;
            }
        }


        /// <summary>
        /// Hides the base Arrange, so Bounds is updated only when Arrange is called through a
        /// SpreadsheetGhostRow reference.
        /// </summary>
        public new void Arrange(Rect rect)
        {
            this.bounds = rect;
            base.Arrange(rect);
        }

        public Rect Bounds
        {
            get
            {
                return this.bounds;
            }
        }

        /// <summary>
        /// Maps the view column index to an adapter column name to find this row's entry. With no
        /// entry the result is null. The sum marker is matched ignoring case, so "sumabove" in any
        /// casing yields GetColumnSumAbove for the data-source column. Any other text is returned
        /// as-is.
        /// </summary>
        public object GetDataAt(Spreadsheet spreadsheet, int columnIndex)
        {
            string adapterColumnName = spreadsheet.GetDataAdapterColumnName(columnIndex);
            int dataSourceColumnIndex = spreadsheet.GetDataSourceColumnIndex(columnIndex);
            SpreadsheetGhostRowData ghostRowData = this.data[adapterColumnName];
            if (ghostRowData == null)
                return null;
            else if (string.Equals(ghostRowData.Value, SpreadsheetGhostRowData.SumAboveValue, StringComparison.InvariantCultureIgnoreCase))
                return spreadsheet.GetColumnSumAbove(spreadsheet.GetDataSourceColumnIndex(columnIndex));
            else
                return ghostRowData.Value;
        }

        /// <summary>
        /// An entry's own alignment wins only when it exists and has a value. Otherwise the
        /// spreadsheet's alignment for the data-source column is used.
        /// </summary>
        public TextAlignment GetAlignment(Spreadsheet spreadsheet, int columnIndex)
        {
            string adapterColumnName = spreadsheet.GetDataAdapterColumnName(columnIndex);
            int sourceColumnIndex = spreadsheet.GetDataSourceColumnIndex(columnIndex);
            SpreadsheetGhostRowData ghostRowData = this.data[adapterColumnName];
            return ghostRowData == null || !ghostRowData.Alignment.HasValue ? spreadsheet.GetColumnAlignment(sourceColumnIndex) : ghostRowData.Alignment.Value;

        }
    }
}

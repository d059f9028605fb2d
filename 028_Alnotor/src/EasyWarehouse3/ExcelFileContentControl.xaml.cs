/*
 * Shows a CSV file or an Excel workbook as tabs: one tab per worksheet, or a single "CSV" tab. The
 * constructor picks the loader by file extension. Each loader only creates empty Spreadsheet
 * grids. ShowCurrentSheet fills a tab's grid the first time that tab is selected and keeps the
 * table in loadedData. The copy, select-to-last-row, print and print preview handlers all act on
 * the grid in the selected tab.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Data;
using Alnotor.Excel;
using Alnotor.Reporting;

using NativeExcel;
using Alnotor.Windows.Controls;
using MessageBox = System.Windows.MessageBox;

namespace Alnotor.EasyWarehouse3
{
    /// <summary>
    /// Логика взаимодействия для ExcelFileContentControl.xaml
    /// </summary>
    public partial class ExcelFileContentControl : UserControl
    {
        /// <summary>
        /// Set only by the path constructor and returned by ToString; the parameterless constructor
        /// leaves it empty and loads nothing.
        /// </summary>
        string path = "";
        /// <summary>
        /// Null after a CSV load or a failed open; ShowCurrentSheet reads worksheets from it
        /// whenever csvTable is null.
        /// </summary>
        NativeExcel.IWorkbook book;
        /// <summary>
        /// Cache of tables keyed by tab index.
        /// </summary>
        Dictionary<int, DataTable> loadedData = new Dictionary<int, DataTable>();
        /// <summary>
        /// Whether this is null is what ShowCurrentSheet uses to choose between CSV data and
        /// workbook data.
        /// </summary>
        DataTable csvTable = null;

        public ExcelFileContentControl()
        {
            InitializeComponent();
        }

        public ExcelFileContentControl(string path)
        {
            InitializeComponent();
            this.path = path;

            // The third argument makes the comparison case-insensitive, so "data.CSV" loads as
            // CSV; every other extension, or none, goes to the Excel loader.
            if (string.Compare(Path.GetExtension(path), ".csv", true) == 0)
                LoadCsv();
            else
                LoadExcel();
        }

        public ItemCollection Items
        {
            get { return sheetSelector.Items; }
        }

        /// <summary>
        /// Handlers are attached straight to the tab control's own event, so outside subscribers
        /// see every tab change.
        /// </summary>
        public event SelectionChangedEventHandler SelectionChanged
        {
            add { sheetSelector.SelectionChanged += value; }
            remove { sheetSelector.SelectionChanged -= value; }
        }

        private void LoadExcel()
        {
            try
            {
                // On failure a message is shown and no tabs are created, so the control stays
                // empty.
                book = Factory.OpenWorkbook(path);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Ошибка загрузке файла. " + ex.Message, "", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            // Tabs are added in worksheet order; ShowCurrentSheet relies on this when it maps tab
            // index i to worksheet i + 1.
            foreach (IWorksheet sheet in book.Worksheets)
            {
                TabItem sheetTab = new TabItem();
                sheetTab.Header = sheet.Name;
                Spreadsheet grid = new Spreadsheet { IsToolboxVisible = false, Margin = new Thickness(-5, -5, -5, -5) };
                sheetTab.Content = grid;
                sheetSelector.Items.Add(sheetTab);
            }
        }

        private void LoadCsv()
        {
            try
            {
                csvTable = new DataTable("CSV");

                // The true argument lets a byte order mark override the system default encoding.
                using (StreamReader reader = new StreamReader(path, System.Text.Encoding.Default, true))
                {
                    Alnotor.Excel.CsvOperations.LoadToDataTable(reader, csvTable, true);
                }

                // Every column is aligned left; a header name is set only when the column has a
                // non-empty name.
                foreach (DataColumn col in csvTable.Columns)
                {
                    col.ExtendedProperties.Add(Spreadsheet.ColumnAlignmentProperty, System.Windows.TextAlignment.Left);
                    if (!string.IsNullOrEmpty(col.ColumnName))
                        col.ExtendedProperties.Add(Spreadsheet.ColumnNameProperty, col.ColumnName);
                }

                TabItem sheetTab = new TabItem();
                sheetTab.Header = "CSV";
                Spreadsheet grid = new Spreadsheet { IsToolboxVisible = false, Margin = new Thickness(-5, -5, -5, -5) };
                sheetTab.Content = grid;
                sheetSelector.Items.Add(sheetTab);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Ошибка при загрузке файла. " + ex.Message, "", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Binds data only when the grid has no DataSource yet, so selecting the same tab again
        /// does not read the sheet a second time.
        /// </summary>
        private void ShowCurrentSheet()
        {
            if (sheetSelector.SelectedItem == null)
                return;
            TabItem tItem = sheetSelector.SelectedItem as TabItem;
            Spreadsheet grid = tItem.Content as Spreadsheet;
            if (grid.DataSource == null)
            {
                if (csvTable != null)
                {
                    // CSV data has a single tab, so it is always stored under key 0.
                    loadedData[0] = csvTable;
                    grid.DataSource = new DataTableAdapter(csvTable);
                }
                else
                {
                    // Worksheets are indexed from 1, so tab 0 reads Worksheets[1].
                    NativeExcel.IWorksheet sheet = book.Worksheets[sheetSelector.SelectedIndex + 1];
                    NativeExcel.IRange range = sheet.UsedRange;
                    if (!loadedData.ContainsKey(sheetSelector.SelectedIndex) || loadedData[sheetSelector.SelectedIndex + 1] == null)
                    {
                        DataTable table;
                        // The table is read with the first flag true; on any exception it is read
                        // again with the first flag false.
                        try
                        {
                            table = range.GetDataTable(true, true);                            
                        }
                        catch
                        {
                            table = range.GetDataTable(false, true);                        
                        }
                        // The table is annotated from the source range before it is bound to the
                        // grid.
                        Alnotor.Excel.ExcelOperations.FillExtendedProperties(table, range);
                        loadedData[sheetSelector.SelectedIndex] = table;
                        grid.DataSource = new DataTableAdapter(table);
                    }
                }
            }
        }

        private void sheetSelector_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ShowCurrentSheet();
        }

        /// <summary>
        /// Returns null when there is no tab control, no selected tab, or the tab content is not a
        /// Spreadsheet.
        /// </summary>
        public Spreadsheet CurrectSpreadsheet
        {
            get
            {
                if (sheetSelector == null)
                    return null;
                TabItem tItem = sheetSelector.SelectedItem as TabItem;
                if (tItem != null)
                    return tItem.Content as Spreadsheet;
                else
                    return null;
            }
        }

        /// <summary>
        /// The spreadsheet decides whether copy is allowed; with no grid, the command is disabled.
        /// </summary>
        private void Copy_CanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            if (CurrectSpreadsheet == null)
                e.CanExecute = false;
            else
                CurrectSpreadsheet.CanExecuteCopyCommand(e);
        }

        private void Copy_Executed(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            if (sheetSelector == null)
                return;
            TabItem tItem = sheetSelector.SelectedItem as TabItem;
            Spreadsheet grid = tItem.Content as Spreadsheet;
            grid.Copy();
        }

        private void SelectToLastRowCommand_CanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            if (CurrectSpreadsheet == null)
                e.CanExecute = false;
            else
                CurrectSpreadsheet.CanExecuteSelectToLastRowCommand(e);
        }

        /// <summary>
        /// Relies on the CanExecute handler above having disabled the command when no spreadsheet
        /// is shown.
        /// </summary>
        private void SelectToLastRowCommand_Executed(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            CurrectSpreadsheet.ExecuteSelectToLastRow(e);
        }

        public override string ToString()
        {
            return path;
        }

        /// <summary>
        /// CanExecute keeps its default of false unless the current grid is bound to a
        /// DataTableAdapter that has at least one row.
        /// </summary>
        private void Print_CanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            if (CurrectSpreadsheet == null)
                return;
            DataTableAdapter adapter = CurrectSpreadsheet.DataSourceAdapter as DataTableAdapter;
            if (adapter != null && adapter.RowsCount > 0)
                e.CanExecute = true;
        }

        private void Print_Executed(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            // The command parameter must be a FlowDocumentReportTemplateDescriptor; a null
            // template ends the command.
            FlowDocumentReportTemplate template = (e.Parameter as FlowDocumentReportTemplateDescriptor).ReportTemplate;
            if (template == null) 
                return;
            // With no highlighted rows, every row of the table is printed. Otherwise each
            // highlighted view index is mapped to an adapter row index before the lookup, so
            // highlighted rows 2 and 5 print the adapter rows that are displayed at those
            // positions. Null lookups are skipped.
            List<object> rows = new List<object>();
            if (CurrectSpreadsheet.Selection.GetHighlightedRowsIndexes().Length == 0)
                rows.AddRange((CurrectSpreadsheet.DataSourceAdapter as DataTableAdapter).Table.Rows.Cast<object>());
            else
                foreach (int i in CurrectSpreadsheet.Selection.GetHighlightedRowsIndexes())
                {
                    object row = (CurrectSpreadsheet.DataSourceAdapter as DataTableAdapter).GetRow(CurrectSpreadsheet.GetDataAdapterRowIndex(i));
                    if (row != null)
                    {
                        rows.Add(row);
                    }
                }
            if (template.Print(rows.ToArray()))
            {

            }

        }

        /// <summary>
        /// Uses the same rule as Print_CanExecute: enabled only for a bound DataTableAdapter that
        /// has rows.
        /// </summary>
        private void PrintPreview_CanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            if (CurrectSpreadsheet == null)
                return;
            DataTableAdapter adapter = CurrectSpreadsheet.DataSourceAdapter as DataTableAdapter;
            if (adapter != null && adapter.RowsCount > 0)
                e.CanExecute = true;
        }


        private void PrintPreview_Executed(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            FlowDocumentReportTemplate template = (e.Parameter as FlowDocumentReportTemplateDescriptor).ReportTemplate;
            if (template == null)
                return;
            // Rows are gathered in the same way as in Print_Executed.
            List<object> rows = new List<object>();
            if (CurrectSpreadsheet.Selection.GetHighlightedRowsIndexes().Length == 0)
                rows.AddRange((CurrectSpreadsheet.DataSourceAdapter as DataTableAdapter).Table.Rows.Cast<object>());
            else
            {
                foreach (int i in CurrectSpreadsheet.Selection.GetHighlightedRowsIndexes())
                {
                    object row = (CurrectSpreadsheet.DataSourceAdapter as DataTableAdapter).GetRow(CurrectSpreadsheet.GetDataAdapterRowIndex(i));
                    if (row != null)
                        rows.Add(row);
                }
            }
            FlowDocumentPrintedReport report = template.BuildAndPrepareReports(rows.ToArray());
            report.Printed += new FlowDocumentPrintedReport.PrintEventHandler(report_Printed);
            // Raises ApplicationCommands.Open with the built report as its parameter, routed from
            // this control, so a handler higher in the element tree can show the preview.
            System.Windows.Input.ApplicationCommands.Open.Execute(report, this);
        }

        /// <summary>
        /// This overload is the one attached at the subscription above; nothing happens after
        /// printing.
        /// </summary>
        private void report_Printed(object sender, FlowDocumentPrintedReport.PrintEventArgs e)
        {
        }

        private void report_Printed(object sender, EventArgs e)
        {
        }
    }
}

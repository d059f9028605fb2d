/*
 * Shows per-action profiling figures in a grid. LoadData parses text with one record per line into
 * ActionPerformanceInfo items, zeroes unusable self times, sorts by self time, gives each item its
 * share of the self-time total, then fills and shows a form obtained from the host's main form.
 * The grid is bound straight to the source list, so grid row indexes equal list indexes; header
 * clicks re-sort that list, and Delete drops a row and recomputes the shares.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using Alnotor.Diagnostics;

namespace Alnotor.Warehouse.Design
{
    public partial class DiagnosticsForm : Form
    {
        /// <summary>
        /// The list bound to the grid; each re-sort or deletion replaces it with a new list and
        /// rebinds, so SetDatasource must have run before those handlers.
        /// </summary>
        private List<ActionPerformanceInfo> source;

        public string FileName { get; set; }

        public DiagnosticsForm()
        {
            InitializeComponent();
            // Lets rows grow to fit the wrapping Action column instead of clipping long names.
            dataGridView1.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            FileName = string.Empty;
            Text = "Диагностика";
        }

        public DiagnosticsForm(string fileName)
            : this()
        {
            FileName = fileName;
            if (string.IsNullOrEmpty(fileName))
            {
                Text = "Диагностика";
            }
            else
            {
                Text = fileName;
            }
        }

        private void SetDatasource(List<ActionPerformanceInfo> source)
        {
            this.source = source;
            dataGridView1.DataSource = source;
        }

        private static void CheckData(List<ActionPerformanceInfo> data)
        {
            // Иногда появляются отрицательные времена, расчёт которых неизвестен
            // Очевидно баг в профайлере
            for (int i = data.Count - 1; i > -1; i--)
            {
                var info = data[i];

                // Example: a record with SelfTime -5 becomes 0, so it neither lowers the total nor
                // gets a negative share; a record with no calls also counts as 0.
                if (info.CallCount == 0 || info.SelfTime < 0)
                {
                    info.SelfTime = 0;
                }
            }
        }

        public static void LoadData(string source, EnvironmentHost host, string fileName = "")
        {
            // Accepts CRLF, CR or LF endings; any empty entries this leaves are dropped by the
            // check below.
            string[] rows = source.Split(new[] { "\r\n", "\r", "\n" }, StringSplitOptions.None);

            var values = new List<ActionPerformanceInfo>();

            foreach (string s in rows)
            {
                if (!string.IsNullOrEmpty(s))
                {
                    values.Add(ActionPerformanceInfo.FromString(s));
                }
            }

            CheckData(values);

            values = values.OrderByDescending(d => d.SelfTime).ToList();

            // Example: self times 30, -5 and 10 become 30, 0 and 10 after CheckData, so every
            // SetPercent call gets a total of 40.
            long total = values.Sum(d => d.SelfTime);

            foreach (var v in values)
            {
                v.SetPercent(total);
            }

            // The form is fetched by file name from the main form rather than created here.
            DiagnosticsForm diagnosticsReport = host.MainForm.GetDiagnosticsForm(fileName);
            diagnosticsReport.SetDatasource(values);
            host.ShowPage(diagnosticsReport);
        }

        private void dataGridView1_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex > -1)
            {
                var info = dataGridView1.Rows[e.RowIndex].DataBoundItem as ActionPerformanceInfo;
                if (info != null)
                {
                    SelectorAction.SelectAction(Debugger.Instance, info.Action);
                }
            }
        }

        private void DataGridView1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Only header clicks (row -1) re-sort; each known column sorts descending into a new
            // list that becomes both source and the grid's data, keeping row indexes aligned for
            // the Delete handler. Name, ClassName and Percent fall to default.
            if (e.RowIndex == -1)
            {
                switch (dataGridView1.Columns[e.ColumnIndex].DataPropertyName)
                {
                    case "TotalTime":
                        source = source.OrderByDescending(a => a.TotalTime).ToList();
                        dataGridView1.DataSource = source;
                        break;
                    case "SelfTime":
                        source = source.OrderByDescending(a => a.SelfTime).ToList();
                        dataGridView1.DataSource = source;
                        break;
                    case "CallCount":
                        source = source.OrderByDescending(a => a.CallCount).ToList();
                        dataGridView1.DataSource = source;
                        break;
                    case "MinTime":
                        source = source.OrderByDescending(a => a.MinTime).ToList();
                        dataGridView1.DataSource = source;
                        break;
                    case "MaxTime":
                        source = source.OrderByDescending(a => a.MaxTime).ToList();
                        dataGridView1.DataSource = source;
                        break;
                    case "AvgTime":
                        source = source.OrderByDescending(a => a.AvgTime).ToList();
                        dataGridView1.DataSource = source;
                        break;
                    default:
                        // Ignore others;
                        break;
                }
            }
        }

        private void RecalckPercent(int rowindex)
        {
            // Copies every item except the one at rowindex, which is a source index because the
            // grid is bound to source; the dropped item is not recalculated.
            var items = new List<ActionPerformanceInfo>(source.Count - 1);

            for (int i = 0; i < source.Count; i++)
            {
                if (i != rowindex)
                {
                    items.Add(source[i]);
                }
            }

            // Shares are recomputed over the remaining rows only: with self times 30 and 10,
            // deleting the 30 row leaves a total of 10.
            long total = items.Sum(d => d.SelfTime);

            foreach (var v in items)
            {
                v.SetPercent(total);
            }

            dataGridView1.DataSource = items;
            source = items;
        }

        private void dataGridView1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                // Only the row of the first cell in SelectedCells is removed, even when several
                // rows have selected cells.
                var cell = dataGridView1.SelectedCells.OfType<DataGridViewCell>().FirstOrDefault();
                if (cell != null)
                {
                    int rowIndex = cell.RowIndex;
                    RecalckPercent(rowIndex);
                }
            }
        }
    }
}

using System;
using System.Drawing;
using System.Windows.Forms;

namespace Alnotor.ZalvaVik
{
    /// <summary>
    /// The exchange settings MainForm edits (menu "Параметры обмена"): file format, the folders of the files to and
    /// from the terminal, the CSV check line, and whether completed documents stay on the terminal.
    /// </summary>
    public class ExchangeParamsForm : Form
    {
        private static readonly ExchangeFormat[] Formats = { ExchangeFormat.Xls, ExchangeFormat.Csv, ExchangeFormat.CsvComma };

        private readonly ComboBox formatBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly TextBox toTerminalBox = new TextBox();
        private readonly TextBox fromTerminalBox = new TextBox();
        private readonly TextBox checkLineBox = new TextBox();
        private readonly CheckBox notDeleteBox = new CheckBox { Text = "Не удалять завершенные документы на терминале", AutoSize = true };

        public ExchangeParamsForm()
        {
            Text = "Параметры обмена";
            ClientSize = new Size(460, 220);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            formatBox.Items.AddRange(new object[] { "Excel (xls)", "CSV (;)", "CSV (,)" });
            int y = 12;
            foreach (var row in new[] { Tuple.Create("Формат файлов", (Control)formatBox), Tuple.Create("Папка \"На терминал\"", (Control)toTerminalBox),
                Tuple.Create("Папка \"С терминала\"", (Control)fromTerminalBox), Tuple.Create("Контрольная строка CSV", (Control)checkLineBox) })
            {
                Controls.Add(new Label { Text = row.Item1, Location = new Point(12, y + 3), Size = new Size(150, 20) });
                row.Item2.Location = new Point(170, y);
                row.Item2.Size = new Size(278, 20);
                Controls.Add(row.Item2);
                y += 30;
            }
            notDeleteBox.Location = new Point(12, y);
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(292, 186) };
            Button cancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel, Location = new Point(373, 186) };
            Controls.AddRange(new Control[] { notDeleteBox, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public ExchangeFormat CurrentFormat
        {
            get { return Formats[Math.Max(formatBox.SelectedIndex, 0)]; }
            set { formatBox.SelectedIndex = Math.Max(Array.IndexOf(Formats, value), 0); }
        }

        public string ToTerminalPath
        {
            get { return toTerminalBox.Text; }
            set { toTerminalBox.Text = value; }
        }

        public string FromTerminalPath
        {
            get { return fromTerminalBox.Text; }
            set { fromTerminalBox.Text = value; }
        }

        public string CheckLine
        {
            get { return checkLineBox.Text; }
            set { checkLineBox.Text = value; }
        }

        public bool NotDeleteCompletedDocuments
        {
            get { return notDeleteBox.Checked; }
            set { notDeleteBox.Checked = value; }
        }
    }
}

/*
 * Shows the text supplied by a LogBaseManager in a read-only rich text box, with a toolbar to
 * reload it, save it to a file and copy the selection. The text is loaded when the form loads and
 * on each refresh click, then scrolled to its end. Saving opens a dialog seeded with LogFileName
 * and the remembered logs folder, writes the chosen folder back into the settings, and then writes
 * the box's lines to the file. The copy button follows the selection and is enabled only while
 * some text is selected.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Alnotor;
using DevExpress.XtraBars;

namespace Alnotor.Warehouse.Design
{
    internal class LogTextForm : Form, ITabForm
    {
        private BarManager barManager1;
        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;
        private Bar bar1;
        private BarButtonItem saveButtonItem;
        private BarButtonItem saveLogButtonItem;
        private BarButtonItem refreshButtonItem;
        private RichTextBox logTextBox;
        private BarButtonItem copyButtonItem;
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Read on every RefreshLog, including the one at load, so it must be set before the form
        /// is shown.
        /// </summary>
        private LogBaseManager logManager;
        /// <summary>
        /// Suggested file name for the save dialog; it stays null unless set through LogFileName.
        /// </summary>
        private string logFileName;

        public LogTextForm(LogBaseManager logManager)
        {
            this.logManager = logManager;
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(LogTextForm));
            this.barManager1 = new DevExpress.XtraBars.BarManager();
            this.bar1 = new DevExpress.XtraBars.Bar();
            this.saveLogButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.refreshButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.copyButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.saveButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.logTextBox = new System.Windows.Forms.RichTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // barManager1
            // 
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar1});
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.saveLogButtonItem,
            this.refreshButtonItem,
            this.copyButtonItem});
            this.barManager1.MaxItemId = 3;
            // 
            // bar1
            // 
            this.bar1.BarName = "Custom 1";
            this.bar1.DockCol = 0;
            this.bar1.DockRow = 1;
            this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.saveLogButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.refreshButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.copyButtonItem)});
            this.bar1.OptionsBar.AllowQuickCustomization = false;
            this.bar1.Text = "Custom 1";
            // 
            // saveLogButtonItem
            // 
            this.saveLogButtonItem.Caption = MultiLang.TR.Translate("BLIKdQ-1497", "Save the log...");
            this.saveLogButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("saveLogButtonItem.Glyph")));
            this.saveLogButtonItem.Hint = MultiLang.TR.Translate("BLIKaw-1399", "Save");
            this.saveLogButtonItem.Id = 0;
            this.saveLogButtonItem.Name = "saveLogButtonItem";
            this.saveLogButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.saveLogButtonItem_ItemClick);
            // 
            // refreshButtonItem
            // 
            this.refreshButtonItem.Caption = MultiLang.TR.Translate("BLIKaA-1384", "Update");
            this.refreshButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("refreshButtonItem.Glyph")));
            this.refreshButtonItem.Hint = MultiLang.TR.Translate("BLIKaA-1384", "Update");
            this.refreshButtonItem.Id = 1;
            this.refreshButtonItem.Name = "refreshButtonItem";
            this.refreshButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.refreshButtonItem_ItemClick);
            // 
            // copyButtonItem
            // 
            this.copyButtonItem.Caption = MultiLang.TR.Translate("BLIKZw-1375", "Copy");
            this.copyButtonItem.Enabled = false;
            this.copyButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("copyButtonItem.Glyph")));
            this.copyButtonItem.Hint = MultiLang.TR.Translate("BLIKZw-1375", "Copy");
            this.copyButtonItem.Id = 2;
            this.copyButtonItem.Name = "copyButtonItem";
            this.copyButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.copyButtonItem_ItemClick);
            // 
            // saveButtonItem
            // 
            this.saveButtonItem.Caption = MultiLang.TR.Translate("BLIKaw-1399", "Save");
            this.saveButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("saveButtonItem.Glyph")));
            this.saveButtonItem.Hint = MultiLang.TR.Translate("BLIKaw-1399", "Save");
            this.saveButtonItem.Id = 2;
            this.saveButtonItem.Name = "saveButtonItem";
            // 
            // logTextBox
            // 
            this.logTextBox.DetectUrls = false;
            this.logTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.logTextBox.Location = new System.Drawing.Point(0, 25);
            this.logTextBox.Name = "logTextBox";
            this.logTextBox.ReadOnly = true;
            this.logTextBox.Size = new System.Drawing.Size(600, 309);
            this.logTextBox.TabIndex = 4;
            this.logTextBox.Text = "";
            this.logTextBox.SelectionChanged += new System.EventHandler(this.logTextBox_SelectionChanged);
            // 
            // LogTextForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.SystemColors.HighlightText;
            this.ClientSize = new System.Drawing.Size(600, 334);
            this.Controls.Add(this.logTextBox);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "LogTextForm";
            this.Text = MultiLang.TR.Translate("BLIKdQ-1496", "Log");
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Fills the box when the form is first shown, after the base class has raised the Load
        /// event.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            RefreshLog();
        }

        public string LogFileName
        {
            get { return logFileName; }
            set { logFileName = value; }
        }

        public string LogText
        {
            get { return logTextBox.Text; }
            set { logTextBox.Text = value; }
        }

        /// <summary>
        /// Replaces the whole text with the manager's current log. For a non-empty log it places an
        /// empty selection before the last character and scrolls there, so the view ends at the
        /// newest entries. For example, with 120 characters the caret goes to 119. An empty log
        /// skips this step, which keeps Select from getting a start of -1.
        /// </summary>
        public void RefreshLog()
        {
            LogText = logManager.GetLog();
            if (LogText.Length>0)
            {
                logTextBox.Select(LogText.Length - 1, 0);
                logTextBox.ScrollToCaret();
                this.Refresh();
            }
        }

        private void SaveLog()
        {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.FileName = logFileName;
            dialog.DefaultExt = ".txt";
            dialog.InitialDirectory = Settings.CurrentSettings.LogsFolder;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                string FileName = dialog.FileName;
                // The chosen folder becomes the start folder for the next save. A failure to
                // persist the settings is only logged, so the file is still written.
                Settings.CurrentSettings.LogsFolder = Path.GetDirectoryName(FileName);
                try { Settings.SaveCurrentSettings(); }
                catch (Exception exc) { Log.Write(exc); }

                try
                {
                    Cursor.Current = Cursors.WaitCursor;
                    // Passing false overwrites any existing file instead of appending to it.
                    using (StreamWriter writer = new StreamWriter(FileName, false))
                    {
                        // Writes line by line, so each line ends with the platform newline rather
                        // than the box's own separators.
                        foreach (string line in logTextBox.Lines)
                            writer.WriteLine(line);
                    }
                }
                catch (Exception exc)
                {
                    Log.Write(exc);
                    // Resets the cursor before the message box opens, so the box does not show the
                    // wait cursor.
                    Cursor.Current = Cursors.Default;
                    MessageBox.Show(string.Format(MultiLang.TR.Translate("BLJd_w-2350","Failed to save the . {0}log"), exc.Message),
                                    MultiLang.TR.Translate("BLIWTQ-1779", "ZalvaVik - Control Panel"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                finally { Cursor.Current = Cursors.Default; }
            }
        }

        private void refreshButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            RefreshLog();
        }

        private void saveLogButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            SaveLog();
        }

        private void logTextBox_SelectionChanged(object sender, EventArgs e)
        {
            if ((logTextBox.SelectedText != null) && (logTextBox.SelectedText.Length > 0))
                copyButtonItem.Enabled = true;
            else
                copyButtonItem.Enabled = false;
        }

        private void copyButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            logTextBox.Copy();
        }

    }
}
